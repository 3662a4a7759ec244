/*
 * Sends one Google Analytics screen or event each time its object is enabled, as set by
 * screen_or_event and the fields.
 */
using UnityEngine;

public class AnalyticsOnEnable : MonoBehaviour
{
	public string _screen;
	public EScrEv screen_or_event;
	public string _class;
	public string _action;
	public string _label;
	public int _value;
	
	public static bool dontSendFlag = false;
	public bool useDontSendFlag = false;
	
	void OnEnable ()
	{
		if (screen_or_event == EScrEv.Event) {
			// Sending is skipped only when the static dontSendFlag is set and this component has
			// opted in with useDontSendFlag.
			if (!dontSendFlag || !useDontSendFlag) {
				AnalGooglePlug.SendEventtoGoogle (_class, _action, _label, _value);
			}
		} else if (screen_or_event == EScrEv.Screen) {
			if (!dontSendFlag || !useDontSendFlag) {
				AnalGooglePlug.SaveCurrentScreen (_screen);
			}
		}
	}

	/// <summary>
	/// Ignore sends nothing.
	/// </summary>
	[System.Serializable]
	public enum EScrEv
	{
		Screen,
		Event,
		Ignore
	}
}
