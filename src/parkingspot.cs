/*
 * Marks the trailer as parked in the game script when at least five objects tagged "sensor" lie
 * inside this spot's collider bounds and the trailer moves slower than 0.5 km/h. The flag is
 * rewritten every frame, so pulling out clears it. With no trailer in the scene, the flag keeps
 * its value.
 */
using System;
using UnityEngine;

[Serializable]
public class parkingspot : MonoBehaviour
{
    private bool parked = default(bool);
    private game gameScript = default(game);

    public virtual void Start ()
    {
        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
    }

    public virtual void Update ()
    {
        int sensors = 0;

        GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
        if(trailer)
        {
            Bounds b = gameObject.GetComponent<Collider>().bounds;
            // Sensors are gathered by tag across the whole scene, and each one inside the bounds
            // counts.
            GameObject[] trailerSensors = GameObject.FindGameObjectsWithTag("sensor");
            foreach(GameObject gm in trailerSensors)
            {
            if(b.Contains(gm.transform.position))
                sensors++;
            }

            if(sensors >= 5)
            {
                // m/s × 3.6 = km/h, so the limit is about 0.14 m/s.
                float velocity = trailer.GetComponent<Rigidbody>().velocity.magnitude * 3.6f; //km/hr
                if(velocity < 0.5f)
                {
                    gameScript.trailerParked = true;
                }
                else
                {
                    gameScript.trailerParked = false;
                }
            }
            else
                {
                    gameScript.trailerParked = false;
                }
        }
    }

    public virtual void Main ()
    {
    }

}
