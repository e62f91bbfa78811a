/*
 * Steers wheel colliders from device tilt: Start copies the steer limit from PlayerCarScript, then
 * each physics step turns the accelerometer's x reading into a clamped steer angle for every
 * wheel.
 */
using UnityEngine;

[System.Serializable]
public class TiltControl5 : MonoBehaviour
{
    public WheelCollider[] WheelsToSteer;
    private float MaxSteerAngle;
    public PlayerCar5 PlayerCarScript;

    public virtual void Start()
    {
        MaxSteerAngle = PlayerCarScript.MaxSteerAngle;
    }

    public virtual void FixedUpdate()
    {
        if (WheelsToSteer[0])
        {
            float steerAngle;
            for (int i = 0; i < WheelsToSteer.Length; i++)
            {
                // With x = 0.2 and a 0.02 s step, this gives 5000 * 0.2 * 0.02 = 20 degrees before
                // clamping.
                steerAngle = (5000 * Input.acceleration.x) * Time.deltaTime;
                steerAngle = Mathf.Clamp(steerAngle, -MaxSteerAngle, MaxSteerAngle);
                WheelsToSteer[i].steerAngle = steerAngle;
            }
        }
    }

    public virtual void Main()
    {
    }
}
