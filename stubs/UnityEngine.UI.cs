// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems) and its ads service
// (UnityEngine.Advertisements): only the members the scripts call.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>A button; the example sends its handler by name, and only to an enabled one.</summary>
	public class Button : Behaviour
	{
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition = 1;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>Ads are a service, not rebuilt: ready once initialized; a view reports Finished unless the driver sets result.</summary>
	public static class Advertisement
	{
		public static ShowResult result = ShowResult.Finished;

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		internal static void Reset()
		{
			isInitialized = false;
			result = ShowResult.Finished;
		}

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Engine.Print("[ads] initialized " + gameId);
		}

		public static bool IsReady(string placementId) { return isInitialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			Engine.Print("[ads] " + placementId + " shown: " + result);
			options?.resultCallback?.Invoke(result);
		}
	}
}
