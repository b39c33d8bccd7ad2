// Stand-in for the analytics service: there is none here, so each hit is printed.
using System;

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogScreen(string title)
	{
		Console.WriteLine("Analytics screen: " + title);
	}

	public void LogEvent(string category, string action, string label, long value)
	{
		Console.WriteLine("Analytics event: " + category + " / " + action + " / " + label + " / " + value);
	}
}
