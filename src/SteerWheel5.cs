/*
 * Turns a circular drag on an on-screen wheel into a steering angle. Update measures each touch's
 * angle around the wheel's screen centre and adds the change since the last move to finalangle. It
 * shows finalangle as the wheel's z rotation and winds it back to zero after release. FixedUpdate
 * scales finalangle into the wheels' steer angle.
 */
using UnityEngine;

[System.Serializable]
public class SteerWheel5 : MonoBehaviour
{
    public Transform SteerWheel;
    public Collider SteerWheelColl;
    Vector2 pivotpoint;
    float angle;
    float angle1;
    float angle2;
    float finalangle;
    Vector2 touchpos;
    Vector2 dir;
    bool returning;
    
    int fingerid = -1;
    public Camera ControlsCam;
    public PlayerCar5 PlayerCarScript;
    public WheelCollider[] WheelsToSteer;
    float MaxSteerAngle;
    public virtual void Start()
    {
        // The pivot is computed once, in screen pixels, from the collider's centre.
        pivotpoint = ControlsCam.WorldToScreenPoint(SteerWheelColl.bounds.center);
        MaxSteerAngle = PlayerCarScript.MaxSteerAngle;
        // Turns the maximum angle into a factor per degree of wheel turn, rounded to three
        // decimals: 30 gives 0.0833, stored as 0.083. The plus or minus 360 limit on finalangle
        // then gives about plus or minus 29.9 degrees.
        MaxSteerAngle = Mathf.Round(MaxSteerAngle / 360 * 1000) / 1000;
    }
    public virtual void Update()
    {
        if (!WheelsToSteer[0]) return;
        // Shows the value from the previous frame, before it is updated below.
        SteerWheel.eulerAngles = new Vector3(0, 0, finalangle);
        if (returning)
            finalangle = (int)Mathf.MoveTowards(finalangle, 0, Time.deltaTime * 250);
        for (int i=0; i<Input.touchCount; i++)
        {
            Touch screentouch = Input.GetTouch(i);
            touchpos = screentouch.position;
            Ray raydir = ControlsCam.ScreenPointToRay(touchpos);
            RaycastHit hitobj = new RaycastHit();
            if (Physics.Raycast (raydir, out hitobj, 10f) && hitobj.collider == SteerWheelColl)
            {
                if (screentouch.phase == TouchPhase.Began)
                {
                    returning = false;
                    fingerid = screentouch.fingerId;
                    dir = touchpos - pivotpoint;
                    // Atan2(x, y) measures from screen up, positive clockwise; negative results
                    // are shifted into the range 0 to 360.
                    angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
                    if(!(angle >= 0)) angle+= 360;
                    angle1 = angle;
                }
                if (screentouch.phase == TouchPhase.Moved && fingerid == screentouch.fingerId)
                {
                    returning = false;
                    dir = touchpos - pivotpoint;
                    angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
                    if(!(angle >= 0)) angle+= 360;
                    angle2 = angle - angle1;
                    // Wrapping the change into the range -180 to 180 handles crossing the top:
                    // moving from 350 to 10 gives -340, which becomes +20.
                    if(!(angle2 <= 180.0f)) angle2 -= 360.0f;
                    if(!(angle2 >= -180.0f)) angle2 += 360.0f;
                    finalangle = finalangle + angle2;
                    
                    angle1 = angle;
                    
                    // Allows up to one full turn each way.
                    finalangle = Mathf.Clamp(finalangle,-360,360);
                }
            } 
            if (screentouch.phase == TouchPhase.Canceled || screentouch.phase == TouchPhase.Ended)
            {
               if(fingerid == screentouch.fingerId)
               {
                   // Releasing anywhere, on or off the wheel, starts the return to centre.
                   returning = true;
                   fingerid = -1;
               }
            }
        }
    }
    public virtual void FixedUpdate()
    {
        if (!WheelsToSteer[0]) return;
        foreach(var wheels1 in WheelsToSteer)
                wheels1.steerAngle = finalangle * MaxSteerAngle;
    }
    public virtual void Main() {}
}
