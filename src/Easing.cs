using UnityEngine;

//Moves a value from one number to another over a number of frames. Each FrameEvent steps one frame.
//Without a flag the move is linear; loop eases in and out, speed starts from rest and speeds up,
//reset starts fast and slows down to the end.
public class Easing
{
	public float endVal;		//Target value
	public int time;			//Frames run so far, may be set to skip into the move
	private float startVal;
	private int frames;
	private bool easeInOut;
	private bool easeIn;
	private bool easeOut;

	//Starts done at inVal, so FrameEvent returns inVal until Start is called.
	public Easing(float inVal)
	{
		startVal = inVal;
		endVal = inVal;
	}

	public void Start(float inFrom, float inTo, int inFrames, bool loop = false, bool speed = false, bool reset = false)
	{
		startVal = inFrom;
		endVal = inTo;
		frames = inFrames;
		easeInOut = loop;
		easeIn = speed;
		easeOut = reset;
		time = 0;
	}

	//Steps one frame and returns the value there. Past the end it keeps returning endVal.
	public float FrameEvent()
	{
		if (time < frames) {
			time++;
		}
		return GetValue();
	}

	public bool IsDone()
	{
		return time >= frames;
	}

	//Moves the target while the move runs, e.g. a camera following something that moves.
	public void UpdateEndValue(float inTo)
	{
		endVal = inTo;
	}

	private float GetValue()
	{
		float t = frames <= 0 ? 1f : Mathf.Clamp01((float)time / frames);
		if (easeInOut) {
			t = (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
		} else if (easeIn) {
			t = t * t;
		} else if (easeOut) {
			t = 1f - (1f - t) * (1f - t);
		}
		return startVal + (endVal - startVal) * t;
	}
}
