/*
 * Parking target that checks either the car or the trailer, chosen by parkCar and parkTrailer, and
 * writes the result to the game script every frame. The car counts as parked when four or more
 * "carsensor" objects are inside this collider's bounds and it moves under 0.5 km/h. The trailer
 * needs five or more "sensor" objects under the same speed limit.
 */
using System;
using UnityEngine;

[Serializable]
public class Garage : MonoBehaviour
{
    public bool parkCar = default(bool);
    public bool parkTrailer = default(bool);
    private game gameScript = default(game);

    public virtual void Start ()
    {
        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
        // parkCar takes priority, so enabling both leaves only the car check active.
        if(parkCar)
        parkTrailer = false;
    }

    public virtual void Update ()
    {
        if(parkCar)
        {
        int sensors = 0;

        // If the car is missing, carParked keeps its last value.
        GameObject car = GameObject.FindGameObjectWithTag("car");
        if(car){
            Bounds b = gameObject.GetComponent<Collider>().bounds;
            GameObject[] carSensors = GameObject.FindGameObjectsWithTag("carsensor");
            foreach(GameObject gm in carSensors)
            {
            if(b.Contains(gm.transform.position))
                sensors++;
            }

            if(sensors >= 4)
            {
                // m/s × 3.6 = km/h; 0.5 km/h is about 0.14 m/s.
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

        

        if(parkTrailer)
        {

        int sensors = 0;

        GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
        if(trailer){
            Bounds b = gameObject.GetComponent<Collider>().bounds;
            GameObject[] trailerSensors = GameObject.FindGameObjectsWithTag("sensor");
            foreach(GameObject gm in trailerSensors)
            {
            if(b.Contains(gm.transform.position))
                sensors++;
            }

            // The trailer needs one more sensor inside the bounds than the car does.
            if(sensors >= 5)
            {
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
        
    }

    public virtual void Main ()
    {
    }

}
