// A plain stand-in for the Unity engine's physics: no simulation, only the state that the scripts
// read and write. The world is flat ground at y = 0.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public Bounds bounds;
    }

    public class WheelCollider : Collider
    {
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float radius;
        public float suspensionDistance;
        public float rpm;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        // Hits the ground where the ray meets y = 0 within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 unit = direction * (1 / direction.magnitude);
            float distance = -origin.y / unit.y;
            if (!(distance >= 0 && distance <= maxDistance))
                return false;
            hitInfo.point = origin + unit * distance;
            return true;
        }
    }
}
