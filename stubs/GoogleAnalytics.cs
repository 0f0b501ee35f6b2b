// Stand-in for the Google Analytics service: it sends nothing, it writes each event to the log.
using UnityEngine;

public class GoogleAnalytics {
	public static void LogEvent(string inEvent) {
		Debug.Log("Analytics: " + inEvent);
	}
}
