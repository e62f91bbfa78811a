/*
 * Drives a follow camera that orbits a target. Update turns touch input into yaw x, pitch y and a
 * pinch-set offset along dirvector.z, but only while the shared static flags show no steering,
 * pedal, minimap or menu input. FixedUpdate moves the offset to the side opposite the target's
 * motion once it moves at 3 units per second, then eases maincamT toward that orbit position and
 * aims it at the target. changetarget sets the target and zoom range and clears the flags.
 */
using System;
using UnityEngine;

[Serializable]
public class MainCam5 : MonoBehaviour
{
	public bool FreeMode;

	public Rigidbody targetRB;

	public Transform target;

	public Camera ControlsCam;

	public Transform maincamT;

	private int MinPinchZoomDist = 4;

	private int MaxPinchZoomDist = 10;

	private float x;

	private float y = 30f;

	private float prevDist;

	private float curDist;

	private float distance = 4f;

	private Quaternion wantedrot;

	private Vector3 wantedpos;

	private Vector3 dirvector;

	[NonSerialized]
	public static bool minimapfing;

	[NonSerialized]
	public static bool steertouched;

	[NonSerialized]
	public static bool pedaltouched;

	[NonSerialized]
	public static bool menuopen;

	public virtual void OnEnable()
	{
		if (this.FreeMode)
		{
			this.changetarget(this.target, this.targetRB, 8f, false);
		}
	}

	public virtual void Update()
	{
		if (!this.target || MainCam5.minimapfing || MainCam5.menuopen)
		{
			return;
		}
		if (!MainCam5.steertouched && !MainCam5.pedaltouched)
		{
			if (Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);
				// A 10-pixel horizontal drag at 60 frames per second turns the camera by 2.5
				// degrees.
				this.x = this.x + touch.deltaPosition.x * 15 * Time.deltaTime;
				// The pitch sign follows the side: behind the target (negative z) pitch stays
				// within 0 to 85, in front within -85 to 0, which keeps the camera above the
				// target either way.
				if (this.dirvector.z < 0f)
				{
					this.y = this.y - touch.deltaPosition.y * 15 * Time.deltaTime;
					this.y = Mathf.Clamp(this.y, 0f, 85f);
					return;
				}
				// A zero z, as before changetarget first runs, leaves pitch unchanged.
				if (this.dirvector.z <= 0f)
				{
					return;
				}
				this.y = this.y + touch.deltaPosition.y * 15 * Time.deltaTime;
				this.y = Mathf.Clamp(this.y, -85f, 0f);
			}
			else if (Input.touchCount == 2)
			{
				Touch touch1 = Input.GetTouch(0);
				Touch touch2 = Input.GetTouch(1);
				this.curDist = Vector2.Distance(touch1.position, touch2.position);
				// Spreading fingers moves z toward zero, bringing the camera closer; behind the
				// target z stays within -Max..-Min, in front within Min..Max.
				if (this.dirvector.z < 0f)
				{
					if (this.curDist > this.prevDist)
					{
						this.dirvector.z = this.dirvector.z + Time.deltaTime * 15f;
					}
					else if (this.curDist < this.prevDist)
					{
						this.dirvector.z = this.dirvector.z - Time.deltaTime * 15f;
					}
					this.dirvector.z = Mathf.Clamp(this.dirvector.z, -this.MaxPinchZoomDist, -this.MinPinchZoomDist);
				}
				else if (this.dirvector.z > 0f)
				{
					if (this.curDist > this.prevDist)
					{
						this.dirvector.z = this.dirvector.z - Time.deltaTime * 15f;
					}
					else if (this.curDist < this.prevDist)
					{
						this.dirvector.z = this.dirvector.z + Time.deltaTime * 15f;
					}
					this.dirvector.z = Mathf.Clamp(this.dirvector.z, this.MinPinchZoomDist, this.MaxPinchZoomDist);
				}
				// prevDist keeps the last pinch's distance; it starts at 0, so the very first
				// pinch frame reads as a spread.
				this.prevDist = this.curDist;
			}
		}
	}

	public virtual void FixedUpdate()
	{
		if (!this.target)
		{
			return;
		}
		Vector3 localVelocity = this.target.InverseTransformDirection(this.targetRB.velocity);
		// Below 3 units per second of local forward or backward speed, the orbit angles stay under
		// touch control.
		if (localVelocity.z >= 3 || localVelocity.z <= -3)
		{
			if (localVelocity.z >= 3)
			{
				if (this.dirvector.z > 0f)
				{
					this.dirvector.z = this.dirvector.z * -1;
					// Clamping to the single value -y negates the pitch, so 30 behind becomes -30
					// in front, at the same height.
					this.y = Mathf.Clamp(this.y, -this.y, -this.y);
				}
			}
			else if (localVelocity.z <= -3 && this.dirvector.z < 0f)
			{
				this.dirvector.z = this.dirvector.z * -1;
				this.y = Mathf.Clamp(this.y, -this.y, -this.y);
			}
			// While moving, yaw follows the target's heading.
			this.x = this.target.eulerAngles.y;
		}
		this.wantedrot = Quaternion.Euler(this.y, this.x, 0f);
		this.wantedpos = this.wantedrot * this.dirvector + this.target.position;
		// In FixedUpdate Time.deltaTime is the fixed step, so at 0.02 the camera covers 10% of the
		// remaining gap each step.
		this.maincamT.rotation = Quaternion.Slerp(this.maincamT.rotation, this.wantedrot, 5 * Time.deltaTime);
		this.maincamT.position = Vector3.Slerp(this.maincamT.position, this.wantedpos, 5 * Time.deltaTime);
		this.maincamT.LookAt(this.target);
	}

	public virtual void changetarget(Transform newtarget, Rigidbody newrigidbody, float newdistance, bool fromdualmach)
	{
		this.targetRB = newrigidbody;
		this.target = newtarget;
		this.distance = newdistance;
		// A distance of 8 gives a pinch range of 4 to 18, starting 8 units behind the target.
		this.MinPinchZoomDist = (int)(this.distance / 2f);
		this.MaxPinchZoomDist = (int)(this.distance + 10f);
		if (!fromdualmach)
		{
			this.x = this.target.eulerAngles.y;
			this.y = 30f;
		}
		this.dirvector = new Vector3(0f, 0f, -this.distance);
		this.CancelAllTouches();
	}

	public virtual void CancelAllTouches()
	{
		MainCam5.minimapfing = false;
		MainCam5.steertouched = false;
		MainCam5.pedaltouched = false;
		MainCam5.menuopen = false;
	}

	public virtual void Main()
	{
	}
}
