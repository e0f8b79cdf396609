using UnityEngine;

//A spring around 0. Start pushes it out to an offset, each FrameEvent steps one frame and returns the
//offset. Stiffness pulls it back, damping is the share of speed kept per frame (1 never settles).
public class Boing
{
	private const float Rest = 0.01f;	//Below this offset and speed the spring counts as settled
	private float stiffness;
	private float damping;
	private float pos;
	private float speed;

	public Boing(float inStiffness, float inDamping)
	{
		stiffness = inStiffness;
		damping = inDamping;
	}

	public void Start(float inX)
	{
		pos = inX;
		speed = 0f;
	}

	public float FrameEvent()
	{
		speed = (speed - pos * stiffness) * damping;
		pos += speed;
		if (Mathf.Abs(pos) < Rest && Mathf.Abs(speed) < Rest) {
			Reset();
		}
		return pos;
	}

	public bool IsDone()
	{
		return pos == 0f && speed == 0f;
	}

	public void Reset()
	{
		pos = 0f;
		speed = 0f;
	}
}
