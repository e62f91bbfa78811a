/*
 * Drives a touch-controlled car. Pedal touches in Update set a drive direction and brake torque.
 * FixedUpdate turns these into motor torque through an automatic gearbox, sets drag and engine
 * pitch, and copies the wheel collider poses onto the visible wheels. Collisions cost lives, flash
 * alarms or end the level. StopOperating gates both update methods: it is set in Awake, cleared at
 * the end of the StartTheVeichle coroutine and set again by StopTheVeichle, which also hides the
 * controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityScript.Lang;

[Serializable]
public class PlayerCar5 : MonoBehaviour
{
    public Rigidbody ThisRigidBody;
    public Camera ControlsCam;
    public ParticleSystem smoke;
    public Transform[] Pedals;
    int PedalsLength;
    public Collider[] PedalsColl;
    /// <summary>
    /// These are parallel per-pedal tables that must line up with Pedals, PedalsColl and Lights:
    /// the owning finger (-1 for none), drive direction, brake torque, light state, smoke and
    /// reverse sound. With these values, slot 0 drives forward with smoke, slot 1 drives backward
    /// with the reverse sound, and slot 2 brakes at 1000 with its light on.
    /// </summary>
    int[] FingerIds = {-1, -1, -1};
    int[] MoveTheCar = {1, -1, 0};
    int[] BrakeTorque = {0, 0, 1000};
    public GameObject[] Lights;
    bool[] SwitchLights = {false, true, true, };
    bool[] ThroghSmoke = {true, false, false};
    bool[] PlayRevSound = {false, true, false};
    /// <summary>
    /// The most recently pressed pedal; release handling checks only this slot.
    /// </summary>
    int Selected;
    public WheelCollider[] ColliderWheels;
    public Transform[] VisualWheels;
    Vector3 VisualWheelsPos;
    Quaternion VisualWheelsRot;
    int WheelsLength;
    int moveCar;
    int CurrentGear;
    /// <summary>
    /// A gear's ratio multiplies the wheel rpm into EngineRPM and divides the motor torque.
    /// CurrentGear indexes this array.
    /// </summary>
    int[] GearRatio = {2, 2, 3};
    int GearRatioLength;
    public float EngineTorque = 100f;
	public float MaxEngineRPM = 500f;
	public float MinEngineRPM = 100f;
    float EngineRPM;
    public virtual void Awake()
    {
        // Keeps Update and FixedUpdate idle until the start coroutine finishes.
        StopOperating = true;
    }
    public virtual void Start()
    {
        // Build indices above 24 count as the last levels, where any hit reloads the scene instead
        // of using up a life, so no life icons are shown there.
        if (SceneManager.GetActiveScene().buildIndex > 24) Last5Levels = true;
        if (Last5Levels)
        {
            foreach (GameObject damage in DamageTextures)
            {
                damage.SetActive(false);
           } 
        }
        
        PedalsLength = Pedals.Length;
        WheelsLength = ColliderWheels.Length;
        GearRatioLength = GearRatio.Length;
        var centerOfMass = ThisRigidBody.centerOfMass;
        // Places the centre of mass 1.07 units below the body's origin in local space; a lower
        // centre makes the car harder to roll. StopTheVeichle and StartTheVeichle set the same
        // value again.
        centerOfMass.y = -1.07f;
        ThisRigidBody.centerOfMass = centerOfMass;
    
        StartCoroutine(StartTheVeichle());
    }
    bool StopOperating = true;
    bool TaskStart = true;
    float CarSpeed;
    public GameObject LevelCompMenu;
    public virtual void Update()
    {
        if (StopOperating) return;
        
        for (int i=0; i<Input.touchCount; i++)
        {
            Touch screentouch = Input.GetTouch(i);
            
            Ray raydir = ControlsCam.ScreenPointToRay(screentouch.position);
            RaycastHit hitobj = new RaycastHit();
            //if user touches something
            if (Physics.Raycast (raydir, out hitobj, 10f))
            {
                //if user touch started
                if (screentouch.phase == TouchPhase.Began)
                {
                    // The break means only the first pedal whose collider was hit is handled.
                    for(int x=0; x<PedalsLength; x++)
                    {
                        if (hitobj.collider == PedalsColl[x])
                        {
                            FingerIds[x] = screentouch.fingerId;
                            Pedals[x].localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            foreach(var wheels in ColliderWheels)
                            wheels.brakeTorque = BrakeTorque[x];
                            Lights[x].SetActive(SwitchLights[x]);
                            if (ThroghSmoke[x]) StartCoroutine(smokee());
                           
                            //reverse sound
                           
                            if (PlayRevSound[x])
                            {
                                // Plays the clip only when it is not already playing, so pressing
                                // reverse again does not restart it.
                                if(!ReverseSound.isPlaying) ReverseSound.Play();
                                    
                            }
                            else if (!PlayRevSound[x])
                            {
                                ReverseSound.Stop();
                            }
                            
                            moveCar = MoveTheCar[x];
                            Selected = x;
                            break;
                        }
                    }
                }
            }
            
            //if user touch removed
            if (screentouch.phase == TouchPhase.Canceled || screentouch.phase == TouchPhase.Ended)
            {
                // Only the last pressed pedal is compared, and only when its owning finger lifts.
                if(FingerIds[Selected] == screentouch.fingerId)
                {
                    FingerIds[Selected] = -1;
                    Pedals[Selected].localScale = new Vector3(1, 1, 1);
                    foreach(var wheels1 in ColliderWheels)
                        wheels1.brakeTorque = 0;
                    // On release, only slot 2's light is switched off.
                    if (Selected == 2) Lights[Selected].SetActive(false);
    
                    // A moveCar of zero makes FixedUpdate apply no motor torque.
                    moveCar = 0;
                }
            }
        }
    }
    public int MaxSteerAngle;
    public bool Last5Levels = false;
    public int speedlimit = 20;
    public virtual void FixedUpdate()
    {
        if (StopOperating) return;
        CarSpeed = ThisRigidBody.velocity.magnitude;
        // Drag grows linearly with speed. At 10 m/s with a speedlimit of 20, drag is 0.5, so
        // resistance rises until it balances the engine torque.
        ThisRigidBody.drag = CarSpeed / speedlimit;
        // Averages the rpm of the first four wheels, so ColliderWheels needs at least four
        // entries. For example, all four at 100 rpm in gear 0 (ratio 2) gives 200.
        EngineRPM = ( ColliderWheels[0].rpm + ColliderWheels[1].rpm + ColliderWheels[2].rpm + ColliderWheels[3].rpm) / 4 * GearRatio[CurrentGear];
        ShiftGears();
        // Pitch is 1 at a standstill and 2.2 at 9.5 m/s.
        VeichleSound.pitch = 1f + (CarSpeed / 9.5f) * 1.2f;
        
        foreach(var wheels2 in ColliderWheels)
        wheels2.motorTorque = EngineTorque / GearRatio[CurrentGear] * moveCar;
        
		for( int i = 0; i < WheelsLength; i++ ) 
		{
			// VisualWheels must be in the same order as ColliderWheels.
			ColliderWheels[i].GetWorldPose( out VisualWheelsPos, out VisualWheelsRot );
			VisualWheels[i].position = VisualWheelsPos;
			VisualWheels[i].rotation = VisualWheelsRot;
		}
    }
    /// <summary>
    /// Changes gear only when EngineRPM is at or above the maximum or at or below the minimum, and
    /// it judges by wheel 0's rpm alone. Going up, it picks the lowest index whose rpm times ratio
    /// is below the maximum: wheel 0 at 200 rpm with a maximum of 500 gives 400 at index 0, so
    /// index 0 is chosen. Going down, it picks the highest index above the minimum: 40 rpm with a
    /// minimum of 100 gives 120 at index 2. If no index qualifies, the gear stays unchanged.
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
    public AudioSource VeichleSound;
    public AudioSource EngineStartSound;
    public AudioSource ReverseSound;
    public AudioSource CollisionSound;
    public virtual void OnCollisionEnter(Collision collision)
    {
        // The collider's tag decides the outcome: "Damage" costs a life, "alarm" also costs a life
        // and flashes the alarm, and "levcomppoint" stops the car and opens the level-complete
        // menu.
        if(collision.collider.gameObject.tag == "Damage")
        {
            MinusOneLife();
        }
        else if (collision.collider.gameObject.tag == "alarm")
        {
            // The alarm object is the collider's first child and carries the AudioSource; its own
            // first child is the light.
            var alarm = collision.collider.transform.GetChild(0).gameObject;
            var lights = alarm.transform.GetChild(0).gameObject;
            StartCoroutine(OnAndOff(alarm.GetComponent<AudioSource>(), lights));
        }
        else if(collision.collider.gameObject.tag == "levcomppoint")
        {
            StopTheVeichle();
            LevelCompMenu.SetActive(true);
        }
    }
    IEnumerator OnAndOff(AudioSource alarm, GameObject lights)
    {
        // The life is taken before the isPlaying check, so every hit counts even while the alarm
        // is still running.
        MinusOneLife();
        if(alarm.isPlaying) yield break;
        
        if(!alarm.isPlaying) alarm.Play();
        var TotalSeconds = 0;
        // Runs four on-and-off cycles of 0.5 seconds each, so the lights flash for about 4
        // seconds.
        while(true)
        {
            lights.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            lights.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            TotalSeconds++;
            if (TotalSeconds >= 4)
            break;
        }
    }
    int DamageCount = 0;
    public GameObject[] DamageTextures;
    void MinusOneLife()
    {
        CollisionSound.PlayOneShot(CollisionSound.clip);
        
        //the damages counter
        if (!Last5Levels)
        {
            // Hides the icons from index 3 down to 0, one per hit; the first hit hides index 3 and
            // makes the count 1. The fourth hit reloads the scene, so at least four DamageTextures
            // are needed.
            DamageTextures[3 - DamageCount].SetActive(false);
            DamageCount = DamageCount + 1;
            if(DamageCount == 4) SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        else if (Last5Levels)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
    public virtual void StopTheVeichle()
    {
        foreach(var wheels6 in ColliderWheels)
        wheels6.brakeTorque = 10000;
        ThisRigidBody.velocity = Vector3.zero;
        StopOperating = true;
        
        VeichleSound.Stop();
        ReverseSound.Stop();
        
        var centerOfMass = ThisRigidBody.centerOfMass;
        centerOfMass.y = -1.07f;
        ThisRigidBody.centerOfMass = centerOfMass;
        
        DisableControls();
    }
    public virtual IEnumerator StartTheVeichle()
    {
        // The controls appear at once, but input is ignored until StopOperating is cleared at the
        // end.
        EnableControls();
        var centerOfMass = ThisRigidBody.centerOfMass;
        centerOfMass.y = -1.07f;
        ThisRigidBody.centerOfMass = centerOfMass;
        
        foreach(var wheels7 in ColliderWheels)
        wheels7.brakeTorque = 0;
        
        // The engine start sound and its extra second happen only on the first run; later runs
        // wait only one second.
        if(TaskStart == true)
        {
            EngineStartSound.Play();
            yield return new WaitForSeconds(1);
            TaskStart = false;
        }
        
        if(!VeichleSound.isPlaying) VeichleSound.Play();
        yield return new WaitForSeconds(1);
        StopOperating = false;
    }
    
    public virtual IEnumerator smokee()
    {
        smoke.Play();
        yield return new WaitForSeconds(1);
        smoke.Stop();
    }
    
    //enable or disable controls
    public GameObject AllPedalsObject;
    public GameObject[] AllSteerObjects;
    int ActiveSteer;
    WheelCollider[] WheelsForSteer;
    public virtual void DisableControls()
    {
        AllPedalsObject.SetActive(false);
        AllSteerObjects[ActiveSteer].SetActive(false);
    }
    public virtual void EnableControls()
    {
        AllPedalsObject.SetActive(true);
        // ActiveSteer is stored so that DisableControls hides the same object chosen here. The
        // saved value defaults to 0 and must be a valid index into AllSteerObjects.
        ActiveSteer = PlayerPrefs.GetInt("SteerID", 0);
        AllSteerObjects[ActiveSteer].SetActive(true);
    }
    public virtual void Main() {}
}
