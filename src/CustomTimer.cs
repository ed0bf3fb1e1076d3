/*
 * A timer that runs on unscaled time, so slow motion does not affect it. It counts up to maxTime,
 * then turns around and counts back down to zero. StartTimer pauses or resumes the timer, and
 * GetScalledTime returns currentTime / maxTime, for example 1.5 / 3 = 0.5.
 */
using UnityEngine;

public class CustomTimer : MonoBehaviour {

	public float maxTime = 3;
	private float currentTime;
	public bool started;

	private int clickCounter;
	private bool isBack;

	void Update () {
		if(started)
		{
			Counter();
		}
	}

	public float GetScalledTime()
	{
		return currentTime / maxTime;
	}

	public float GetCurrnetTime()
	{
		return currentTime;
	}

	public void StartTimer()
	{
		started = !started;
		// On the third, fifth and later odd calls, clickCounter is already 2, 4 and so on, so the
		// direction flips as well.
		if(clickCounter % 2 == 0 && clickCounter > 1)
		{	
			isBack = !isBack;
		}
		clickCounter++;
	}

	private void Counter()
	{
		if(!isBack)
		{
			if(currentTime < maxTime)
			{
				currentTime += Time.unscaledDeltaTime;
			}
			else
			{
				currentTime = maxTime;
				started = false;
				// Because isBack is now true, the check just below subtracts this frame's time in
				// the same call.
				isBack = !isBack;
			}
		}

		if(isBack)
		{
			currentTime -= Time.unscaledDeltaTime;
		}

		// Counting back, below 0.01 the value snaps to exactly zero and stops, so the countdown ends
		// at 0.
		if (isBack && currentTime < 0.01f)
		{
			currentTime = 0;
			isBack = !isBack;
			started = false;
		}
	}
}
