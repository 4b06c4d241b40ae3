// Stand-in for Stan's Assets' Google Analytics plug-in (SA.Analytics.Google) and its singleton
// pattern (SA.Common.Pattern): only the members the scripts call. A hit is printed, not sent.
using UnityEngine;

namespace SA.Analytics.Google
{
	public class AnalyticsClient
	{
		public void SendEventHit(string category, string action, string label = "", int value = -1, bool nonInteraction = false)
		{
			Engine.Print("[analytics] " + category + " / " + action + (string.IsNullOrEmpty(label) ? string.Empty : " / " + label) + (value < 0 ? string.Empty : " = " + value));
		}
	}

	public static class Manager
	{
		public static readonly AnalyticsClient Client = new AnalyticsClient();
	}
}

namespace SA.Common.Pattern
{
	/// <summary>The one T, made on a kept object the first time it is asked for.</summary>
	public static class Singleton<T> where T : MonoBehaviour, new()
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null) {
					var holder = new GameObject(typeof(T).Name);
					Object.DontDestroyOnLoad(holder);
					instance = holder.AddComponent<T>();
				}
				return instance;
			}
		}
	}
}
