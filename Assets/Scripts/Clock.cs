/*
 * Counts whole and fractional seconds while running, driven by Update, and formats second counts
 * as mm:ss.
 */
using System;

[Serializable]
public class Clock : UnityEngine.MonoBehaviour
{
	private int ONE_SECOND;

	private int secondsPassed;

	private float preciseSecondsPassed;

	private float currentTime;

	private bool isPaused;

	public Clock()
	{
		ONE_SECOND = 1;
		isPaused = true;
	}

	public virtual void Update()
	{
		if (!isPaused)
		{
			currentTime += UnityEngine.Time.deltaTime;
			preciseSecondsPassed += UnityEngine.Time.deltaTime;
			// At most one whole second is counted per frame. Subtracting keeps the remainder, so
			// 1.2 leaves 0.2 for the next frame.
			if (!(currentTime < ONE_SECOND))
			{
				secondsPassed++;
				currentTime -= ONE_SECOND;
			}
		}
	}

	public virtual void startClock()
	{
		if (gameObject)
			isPaused = false;
		else
			print("WARNING !!! you must to add this script to GameObject on your scene!");
	}

	public virtual void stopClock()
	{
		isPaused = true;
		// Unlike pauseClock, stopping also resets every counter.
		currentTime = 0;
		secondsPassed = 0;
		preciseSecondsPassed = 0;
	}

	public virtual void pauseClock()
	{
		isPaused = true;
	}

	public virtual void resumeClock()
	{
		isPaused = false;
	}

	public virtual int getSeconds()
	{
		return secondsPassed;
	}

	public virtual float getPreciseSeconds()
	{
		return preciseSecondsPassed;
	}

	public static string getTime(int time)
	{
		string result;
		// Zero or negative input gives 00:00. For 125, minutes is 2 and seconds is 5, giving
		// 02:05; minutes above 99 print with more digits.
		if (time <= 0)
			result = "00:00";
		else
		{
			int minutes = time / 60;
			int seconds = time - minutes * 60;
			result = (minutes >= 10 ? string.Empty : "0") + minutes + ":" + (seconds >= 10 ? string.Empty : "0") + seconds;
		}
		return result;
	}

	public virtual string getTime()
	{
		return Clock.getTime(this.getSeconds());
	}
}
