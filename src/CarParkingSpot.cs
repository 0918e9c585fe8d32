/*
 * Marks the car as parked in the game script when at least four objects tagged "carsensor" lie
 * inside this spot's collider bounds and the car moves slower than 0.5 km/h. The flag is rewritten
 * every frame, so driving out clears it. If no car is found, the flag keeps its value.
 */
using System;
using UnityEngine;

[Serializable]
public class CarParkingSpot : MonoBehaviour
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

        GameObject car = GameObject.FindGameObjectWithTag("car");
        if(car)
        {
            // Bounds is the collider's world-space axis-aligned box, so a rotated spot is tested
            // against its enclosing box.
            Bounds b = gameObject.GetComponent<Collider>().bounds;
            GameObject[] carSensors = GameObject.FindGameObjectsWithTag("carsensor");
            foreach(GameObject gm in carSensors)
            {
            if(b.Contains(gm.transform.position))
                sensors++;
            }

            if(sensors >= 4)
            {
                // Multiplying m/s by 3.6 gives km/h; the 0.5 km/h limit is about 0.14 m/s.
                float velocity = car.GetComponent<Rigidbody>().velocity.magnitude * 3.6f; //km/hr
                if(velocity < 0.5f)
                {
                    gameScript.carParked = true;
                }
                else
                {
                    gameScript.carParked = false;
                }
            }
            else
                {
                    gameScript.carParked = false;
                }
        }
    }

    public virtual void Main ()
    {
    }

}
