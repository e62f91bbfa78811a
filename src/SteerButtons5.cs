/*
 * Steers the wheels with two hold buttons. While a button is held, Update ramps a steering angle
 * in degrees toward that side, and FixedUpdate writes the angle straight to every wheel. Each
 * button remembers the finger that pressed it, with -1 meaning free. reset recentres the steering
 * and restores a released button's size.
 */
using UnityEngine;

[System.Serializable]
public class SteerButtons5 : MonoBehaviour
{
    public Transform leftbutton;
    public Collider leftbuttoncoll;
    int leftfingtouch = -1;
    public Transform rightbutton;
    public Collider rightbuttoncoll;
    int rightfingtouch = -1;
    public Camera nextcam;
    public WheelCollider[] WheelsToSteer;
    float MaxSteerAngle;
    float steervalue;
    
    public PlayerCar5 PlayerCarScript;
    
    public virtual void Start()
    {
        MaxSteerAngle = PlayerCarScript.MaxSteerAngle;
        
        // Together the two calls leave both fingers at -1, both buttons at full size and the
        // steering at 0.
        reset(-1,rightfingtouch);
    	reset(leftfingtouch,-1);
    }
    void reset(int leftfing,int rightfing)
    {
    	// Any release zeroes the steering at once, even while the other button is still held.
    	steervalue = 0;
    	if (leftfing == -1) leftbutton.localScale = new Vector3(1, 1, 1);
        if (rightfing == -1) rightbutton.localScale = new Vector3(1, 1, 1);

    	leftfingtouch = leftfing;
    	rightfingtouch = rightfing;
    }
    public virtual void Update()
    {
        if (!WheelsToSteer[0]) return;
        if (leftfingtouch != -1)
        {
            // Steering changes at twice the maximum per second: with 30 degrees that is 60 degrees
            // per second, reaching full lock in 0.5 seconds. Holding both buttons cancels out.
            steervalue -= MaxSteerAngle * Time.deltaTime * 2;
        }
        if (rightfingtouch != -1)
        {
            steervalue += MaxSteerAngle * Time.deltaTime * 2;
        }
        // Keeps the angle within plus or minus the maximum however long a button is held.
        steervalue = Mathf.Clamp(steervalue,-MaxSteerAngle,MaxSteerAngle);
        for (int i=0; i<Input.touchCount; i++)
        {
            Touch screentouch = Input.GetTouch(i);
           
            Ray raydir = nextcam.ScreenPointToRay(screentouch.position);
            RaycastHit hitobj = new RaycastHit();
            if (Physics.Raycast (raydir, out hitobj, 10f))
            {
                if (screentouch.phase == TouchPhase.Began)
                {
                    if(hitobj.collider == leftbuttoncoll)
                    {
                        leftfingtouch = screentouch.fingerId;
                        leftbutton.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    }
                    else if(hitobj.collider == rightbuttoncoll)
                    {
                        rightfingtouch = screentouch.fingerId;
                        rightbutton.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    }
                }   
            }
            // This is checked whether or not the ray hit, so a finger that slides off the button
            // still releases it.
            if (screentouch.phase == TouchPhase.Canceled || screentouch.phase == TouchPhase.Ended)
            {
               if(leftfingtouch == screentouch.fingerId)
               {
                   reset(-1,rightfingtouch);
               }
               else if(rightfingtouch == screentouch.fingerId)
               {
                   reset(leftfingtouch,-1);
               }
            }
        }
    }
    public virtual void FixedUpdate()
    {
        if (!WheelsToSteer[0]) return;
        foreach(var wheels1 in WheelsToSteer)
                wheels1.steerAngle = steervalue;
    }
    public virtual void Main() {}
}
