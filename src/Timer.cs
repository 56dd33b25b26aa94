/*
 * Times the gap between startTime and stopTime with a Stopwatch that Start creates, so neither
 * call works before Start has run.
 */
using UnityEngine;
using System.Diagnostics;
using System.Resources;

public class Timer : MonoBehaviour
{
	Stopwatch stopwatch;
	double seconds;
	string time;
	
	void Start()
	{
		stopwatch = new Stopwatch();
		
	}
	
	public void startTime()
	{
		stopwatch.Reset();
		stopwatch.Start();
	}
	
	public float stopTime()
	{
		stopwatch.Stop();
		time = stopwatch.Elapsed.ToString();
		seconds =System.TimeSpan.Parse(time).TotalSeconds;
		UnityEngine.Debug.Log("******Time-Elapsed::::"+seconds);
		// Rounds to whole seconds, so 2.4 s elapsed returns 2.
		return Mathf.Round((float)seconds);
	}
}
