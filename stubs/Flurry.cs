// Stand-in for the Flurry analytics SDK: the service is not rebuilt. It records the sessions and
// events that the game sends.
using System.Collections.Generic;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();

	public bool reportLocation = true;
	public int sessionsStarted, sessionsEnded;
	public readonly List<string> events = new List<string>();

	public void setReportLocation(bool report) { reportLocation = report; }
	public void onStartSession(string apiKey) { sessionsStarted++; }
	public void logEvent(string eventName) { events.Add(eventName); }
	public void onEndSession() { sessionsEnded++; }

	internal void Reset()
	{
		reportLocation = true;
		sessionsStarted = sessionsEnded = 0;
		events.Clear();
	}
}
