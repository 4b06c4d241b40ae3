// Stand-in for the dialog package's DialogManager: a dialog is printed with its labels and stays
// open until the driver (the example's yes/no, a test) answers; an answer goes to the newest.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogManager
{
	internal static DialogManager instance;
	public readonly List<string> open = new List<string>();
	readonly List<Action<bool>> callbacks = new List<Action<bool>>();
	string yes = "OK", no = "NO", close = "Close";

	public static DialogManager Instance { get { return instance ?? (instance = new DialogManager()); } }

	public void SetLabel(string yes, string no, string close)
	{
		this.yes = yes;
		this.no = no;
		this.close = close;
	}

	public void ShowSelectDialog(string message, Action<bool> callback) { Show(message + " [" + yes + " / " + no + "]", callback); }

	public void ShowSubmitDialog(string message, Action<bool> callback) { Show(message + " [" + yes + "]", callback); }

	void Show(string text, Action<bool> callback)
	{
		open.Add(text);
		callbacks.Add(callback);
		Engine.Print("[dialog] " + text);
	}

	/// <summary>Answers the newest open dialog; false when none is open.</summary>
	public bool Answer(bool result)
	{
		if (open.Count == 0) return false;
		var callback = callbacks[callbacks.Count - 1];
		open.RemoveAt(open.Count - 1);
		callbacks.RemoveAt(callbacks.Count - 1);
		callback(result);
		return true;
	}
}
