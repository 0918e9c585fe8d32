/*
 * Watches a cargo item and reports it lost when it touches anything not tagged "trailer" or
 * "crate".
 */
using System;
using UnityEngine;

[Serializable]
public class Cargo : MonoBehaviour
{
    private Car carScript = default(Car);

    public virtual void Awake ()
    {
        // Lowers its center of mass 0.35 units so it tips over less easily.
        this.gameObject.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -0.35f, 0);
        carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
    }

    public virtual void OnCollisionEnter (Collision col)
    {
        switch (col.gameObject.tag)
        {
            case "trailer":
                break;
            case "crate":
                break;
            default:
                carScript.LostObject();
                break;
        }
        
    }

    public virtual void Main ()
    {
    }

}
