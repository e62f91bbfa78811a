/*
 * Turns a touch drag along a bar into a steering angle for a set of wheel colliders. Start reads
 * the bar's world-space bounds and takes the maximum angle from PlayerCar5. Update moves the thumb
 * with the finger that owns it and turns the thumb's x position into a value from -1 to 1.
 * FixedUpdate multiplies that value by the maximum angle and writes the result to every wheel. One
 * finger at a time owns the thumb; its id is kept in fingerid, and -1 means no finger.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Joystick5 : MonoBehaviour
{
    public Transform thumb;
    public Collider thumbcoll;
    /// <summary>
    /// World-space x limits of the bar; centdist is half the bar's width, so it maps the distance
    /// from center onto the range -1 to 1.
    /// </summary>
    float maxleft,maxright,center,centdist;
    float steervalue;
    public Transform bar;
    public Renderer barRenderer;
    public Camera cam;
    int fingerid = -1;
    public WheelCollider[] WheelsToSteer;
    float MaxSteerAngle = 30;
    
    public PlayerCar5 PlayerCarScript;
    
    public virtual void Start()
    {
        // Replaces the default of 30, so both steering scripts use the same maximum as the car.
        MaxSteerAngle = PlayerCarScript.MaxSteerAngle;
        
        maxleft = barRenderer.bounds.min.x;
        maxright = barRenderer.bounds.max.x;
        center = barRenderer.bounds.center.x;
        centdist = barRenderer.bounds.extents.x;
        ResetJoystick();
    }
    public virtual void ResetJoystick()
    {
        fingerid = -1;
        thumb.localPosition = Vector3.zero;
        steervalue = 0;
    }
    public virtual void Update()
    {
        // Unity's bool conversion treats a missing or destroyed first wheel as false, which stops
        // steering input entirely.
        if (!WheelsToSteer[0]) return;
        for (int i=0; i<Input.touchCount; i++)
        {
            Touch screentouch = Input.GetTouch(i);
           
            Ray raydir = cam.ScreenPointToRay(screentouch.position);
            RaycastHit hitobj = new RaycastHit();
            if (Physics.Raycast (raydir, out hitobj, 10f) && hitobj.collider == thumbcoll)
            {
                if (screentouch.phase == TouchPhase.Began)
                {
                    // A touch that begins on the thumb takes ownership, even from a finger already
                    // holding it.
                    fingerid = screentouch.fingerId;
                }
                if (screentouch.phase == TouchPhase.Moved && fingerid == screentouch.fingerId)
                {
                   // Clamping to the bar keeps steervalue between -1 and 1. For example, with a
                   // bar from -2 to 2, a touch at world x 3 puts the thumb at 2.
                   var tempval = Mathf.Clamp(cam.ScreenToWorldPoint(screentouch.position).x, maxleft, maxright);
                   var temppos = thumb.position;
                   temppos.x = tempval;
                   thumb.position = temppos;
                }
            }
            // This is checked whether or not the ray hit, so lifting the finger after sliding off
            // the thumb still recenters it.
            if (screentouch.phase == TouchPhase.Canceled || screentouch.phase == TouchPhase.Ended)
            {
               if(fingerid == screentouch.fingerId)
               {
                   ResetJoystick();
               }
            }
        }
        // Right of center steers positive, so the thumb at maxright gives +1 and at maxleft -1.
        steervalue = (thumb.position.x - center) / centdist;
    }
    public virtual void FixedUpdate()
    {
        if (!WheelsToSteer[0]) return;
        // This runs in the physics step. For example, a steervalue of 0.5 with a maximum of 30
        // gives 15 degrees on each wheel.
        foreach(var wheels1 in WheelsToSteer)
                wheels1.steerAngle = steervalue * MaxSteerAngle;
    }
    public virtual void Main() {}
}
