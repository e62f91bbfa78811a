/*
 * Drives the car from input axes. Each physics step reads the Vertical axis as throttle and the
 * Horizontal axis as steering, applies speed-dependent drag, picks a gear, sets the engine pitch
 * and syncs the wheel meshes. It has no start delay, touch input or collision handling. It runs
 * from the first physics step after Start has cached the array lengths.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerCarKB5 : MonoBehaviour
{
    public Rigidbody ThisRigidBody;
    public WheelCollider[] ColliderWheels;
    public Transform[] VisualWheels;
    Vector3 VisualWheelsPos;
    Quaternion VisualWheelsRot;
    int WheelsLength;
    int moveCar;
    int CurrentGear;
    /// <summary>
    /// Filled in the inspector. It needs at least one entry, because gear 0 is read on every step.
    /// </summary>
    public float[] GearRatio;
    int GearRatioLength;
    public float EngineTorque = 100f;
	public float MaxEngineRPM = 500f;
	public float MinEngineRPM = 100f;
    float EngineRPM;
    public virtual void Start()
    {
        WheelsLength = ColliderWheels.Length;
        GearRatioLength = GearRatio.Length;
        var centerOfMass = ThisRigidBody.centerOfMass;
        centerOfMass.y = -1.07f;
        ThisRigidBody.centerOfMass = centerOfMass;
    }
    float CarSpeed;
    public AudioSource VeichleSound;
    public virtual void FixedUpdate()
    {
        CarSpeed = ThisRigidBody.velocity.magnitude;
       
        // Uses a fixed divisor of 30, so drag is 0.5 at 15 m/s.
        ThisRigidBody.drag = CarSpeed / 30f;
        EngineRPM = ( ColliderWheels[0].rpm + ColliderWheels[1].rpm + ColliderWheels[2].rpm + ColliderWheels[3].rpm) / 4 * GearRatio[CurrentGear];
        ShiftGears();
        VeichleSound.pitch = 1f + (CarSpeed / 9.5f) * 1.2f;
        
        foreach(var wheels1 in ColliderWheels)
        wheels1.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
        
		for( int i = 0; i < WheelsLength; i++ ) 
		{
			ColliderWheels[i].GetWorldPose( out VisualWheelsPos, out VisualWheelsRot );
			VisualWheels[i].position = VisualWheelsPos;
			VisualWheels[i].rotation = VisualWheelsRot;
		}
		
        // Only the first two colliders steer, up to 30 degrees each way.
        ColliderWheels[0].steerAngle = 30 * Input.GetAxis("Horizontal");
        ColliderWheels[1].steerAngle = 30 * Input.GetAxis("Horizontal");
    }
    /// <summary>
    /// Uses the same gear choice as PlayerCar5, but with the ratios from the inspector.
    /// </summary>
    public virtual void ShiftGears()
    {
        int AppropriateGear;
        if (!(EngineRPM < MaxEngineRPM))
        {
            AppropriateGear = CurrentGear;
            
            for(int x = 0; x < GearRatioLength; x++)
            {
                if(!(ColliderWheels[0].rpm * GearRatio[x] >= MaxEngineRPM))
                {
                    AppropriateGear = x;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }
        else if(!(EngineRPM > MinEngineRPM))
        {
            AppropriateGear = CurrentGear;
            
            for(int x = (GearRatioLength - 1) ; x >= 0; x--)
            {
                if(!(ColliderWheels[0].rpm * GearRatio[x] <= MinEngineRPM))
                {
                    AppropriateGear = x;
                    break;
                }
            }
            CurrentGear = AppropriateGear;   
        }
    }
    public virtual void Main() {}
}
