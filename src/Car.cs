/*
 * Drives a four-wheel truck from on-screen pads and a steering wheel, and reports failures to the
 * level controller. FixedUpdate turns pad state into brake, motor and steering values on the four
 * WheelColliders. Update handles the connect pad by asking the guide object to attach or detach,
 * and collisions with obstacle tags raise a crash. Crashed and LostObject set a local flag and
 * tell the game script, while OutOfTime and Clear are called by the game script and only set
 * flags, which then block gas in FixedUpdate. Start must run before the first physics step, since
 * every pad and the steering wheel are looked up there.
 */
using System;
using UnityEngine;

[Serializable]
public class Car : MonoBehaviour
{
    /// <summary>
    /// Torque, brake and steer values are written to these four colliders together, so all four
    /// wheels drive and brake alike.
    /// </summary>
    public WheelCollider frontRight = default(WheelCollider);
    public WheelCollider frontLeft = default(WheelCollider);
    public WheelCollider backRight = default(WheelCollider);
    public WheelCollider backLeft = default(WheelCollider);
    public float maxAngle = 0f;
    public float maxTorque = 0f;
    public int brakeTorque = 0;
    [HideInInspector]
    public bool lostObj = default(bool);
    [HideInInspector]
    public bool crashed = default(bool);
    [HideInInspector]
    public bool outOfTime = default(bool);
    [HideInInspector]
    public bool clear = default(bool);
    [HideInInspector]
    public game gameScript = default(game);
    public Joystick joyGas = default(Joystick);
    public Joystick joyBrake = default(Joystick);
    public Joystick joyConnect = default(Joystick);
    public Direksiyon direksiyon = default(Direksiyon);
    public int carSpeed = 0;
    private bool connectPhase = default(bool);

    public virtual void Start ()
    {
        // Lowers the rigidbody's center of mass 0.05 units below its local origin, which makes the
        // truck less prone to rolling over.
        this.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -0.05f, 0);

        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();

        // These lookups replace any pads assigned in the inspector, so scene objects with exactly
        // these names must exist.
        joyBrake = GameObject.Find("Brake Pad").GetComponent<Joystick>();
        joyGas = GameObject.Find("Gas Pad").GetComponent<Joystick>();
        joyConnect = GameObject.Find("Connect Pad").GetComponent<Joystick>();

        direksiyon = GameObject.Find("Direksiyon").GetComponent<Direksiyon>();
    }

    /// <summary>
    /// Speed is sampled while the brake pad is released, and under brake until the truck reads as
    /// stopped; then carSpeed stays at zero, so the truck reverses while brake is held.
    /// </summary>
    public virtual void FixedUpdate ()
    {
        // CAR SPEED

        if(joyBrake.tapCount == 0 || carSpeed != 0)
        carSpeed = (int)(this.GetComponent<Rigidbody>().velocity.magnitude * 5);

        //BRAKE

        if (joyBrake.tapCount > 0 || clear)
        {
            // carSpeed is speed times 5 truncated to an int, so 0.15 m/s gives 0.75 and reads as
            // 0. Any nonzero value gets full brake with the motor cut. When clear is set and the
            // truck reads as stopped, neither branch runs, so the brake torque from the previous
            // step stays on.
            if(carSpeed > 0.01f || carSpeed < -0.01f)
            {
                backLeft.brakeTorque = brakeTorque;
                backRight.brakeTorque = brakeTorque;
                frontLeft.brakeTorque = brakeTorque;
                frontRight.brakeTorque = brakeTorque;
                
                backLeft.motorTorque = 0;
                backRight.motorTorque = 0;
                frontLeft.motorTorque = 0;
                frontRight.motorTorque = 0;
            }
            else if (!clear) //backing
            {
                backRight.brakeTorque = 0; 
                backLeft.brakeTorque = 0;
                frontRight.brakeTorque = 0; 
                frontLeft.brakeTorque = 0;
                // Reverse torque is scaled by the step time: with maxTorque 1000 and a 0.02 s
                // fixed step, each wheel gets -20.
                backRight.motorTorque = -maxTorque * Time.deltaTime; 
                backLeft.motorTorque = -maxTorque * Time.deltaTime;
                frontRight.motorTorque = -maxTorque * Time.deltaTime;
                frontLeft.motorTorque = -maxTorque * Time.deltaTime;




            }
        }



        // MOVE

        else
        {
            backRight.brakeTorque = 0; 
            backLeft.brakeTorque = 0;
            frontRight.brakeTorque = 0; 
            frontLeft.brakeTorque = 0;

            // Gas drives only while no failure or clear flag is set; otherwise motor torque is
            // zero and the truck coasts with its brakes released.
            if (joyGas.tapCount > 0 && !crashed && !lostObj && !outOfTime && !clear)
            {
                backRight.motorTorque = maxTorque * Time.deltaTime; 
                backLeft.motorTorque = maxTorque * Time.deltaTime;
                frontRight.motorTorque = maxTorque * Time.deltaTime;
                frontLeft.motorTorque = maxTorque * Time.deltaTime;
            }
            else
            {
                backRight.motorTorque = 0; 
                backLeft.motorTorque = 0;
                frontLeft.motorTorque = 0;
                frontRight.motorTorque = 0;
            }
        }
        // EgimiAl returns the wheel's turn as a fraction of its maximum, so the steer angle scales
        // up to maxAngle in either direction.
        frontRight.steerAngle = maxAngle * direksiyon.EgimiAl();
        frontLeft.steerAngle = maxAngle * direksiyon.EgimiAl();
    }

    public virtual void Update ()
    {
        //CONNECT

        if(joyConnect.tapCount > 0)
        {
            // connectPhase makes the action fire once per press: it is set on the first frame the
            // pad is down and cleared only when the pad is released.
            if (!connectPhase)
            {
                GameObject guide = GameObject.FindGameObjectWithTag("guide");
                GameObject hook = GameObject.FindGameObjectWithTag("hook");
                float dist = Vector3.Distance(guide.transform.position, hook.transform.position);
                // The action happens only if the guide is within 0.3 units of the hook. A
                // kinematic guide counts as already attached, so the press detaches it.
                if (dist < 0.3f)
                {
                    if(!guide.GetComponent<Rigidbody>().isKinematic)
                        guide.GetComponent<Guide>().MakeConnection();
                    else
                        guide.GetComponent<Guide>().DisconnectTrailer();
                }
                connectPhase = true;
            }
        }
        else
            connectPhase = false;
    }

    public virtual void OnCollisionEnter (Collision col)
    {
        // Any of these obstacle tags ends the run through Crashed; contacts with other tags are
        // ignored.
        switch (col.gameObject.tag)
        {
        case "cone":
        case "baricade":
        case "crate":
        case "fence":
        case "pole":
        case "wall":
        case "block":
        case "pipe":
            Crashed();
            break;
        default:
            break;
        }
        
    }

    /// <summary>
    /// Sets the flag that blocks gas and tells the game script, which stops the clock and schedules
    /// the failure menu.
    /// </summary>
    public virtual void Crashed()
    {
        crashed = true;
        gameScript.Crashed();
    }

    public virtual void LostObject()
    {
        lostObj = true;
        gameScript.CargoLost();
    }

    /// <summary>
    /// Called by the game script when time runs out; only the flag is set here, and it stops gas.
    /// </summary>
    public virtual void OutOfTime()
    {
        outOfTime = true;
    }

    /// <summary>
    /// Called by the game script when the level is completed; clear forces the brake branch in
    /// FixedUpdate.
    /// </summary>
    public virtual void Clear()
    {
        clear = true;
    }

    public virtual void Main ()
    {
    }

}
