/*
 * Moves and spins a wheel mesh each frame to match a WheelCollider.
 */
using System;
using UnityEngine;

[Serializable]
public class Wheel : MonoBehaviour
{
    public WheelCollider wCollider = default(WheelCollider);
    private float wheelRotation = default(float);

    public virtual void Awake ()
    {
        wheelRotation = 0;
    }

    public virtual void Update ()
    {
        RaycastHit hitInfo = new RaycastHit();
        Vector3 position = default(Vector3);
        // Casting down along the collider's up axis, up to radius plus suspension travel, finds
        // the ground. On a hit, the wheel center sits one radius above it; otherwise it sits at
        // full suspension extension.
        if(Physics.Raycast(wCollider.transform.position, -wCollider.transform.up, out hitInfo, wCollider.radius + wCollider.suspensionDistance))
        position = hitInfo.point + wCollider.transform.up * wCollider.radius;
        else
        position = wCollider.transform.position - wCollider.transform.up * wCollider.suspensionDistance;
        
        transform.position = position;
        transform.rotation = wCollider.transform.rotation * Quaternion.Euler(wheelRotation, wCollider.steerAngle, 0);
        // rpm × 360/60 gives degrees per second; for example, 60 rpm turns 360 degrees per second.
        wheelRotation += wCollider.rpm * (360 / 60) * Time.deltaTime; 
    }

    public virtual void Main ()
    {
    }

}
