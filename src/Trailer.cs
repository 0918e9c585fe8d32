/*
 * Reports a crash to the truck when the trailer hits any of the listed obstacle tags, and the
 * truck then tells the game script.
 */
using System;
using UnityEngine;

[Serializable]
public class Trailer : MonoBehaviour
{
    private Car carScript = default(Car);

    public virtual void Awake ()
    {
        carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
    }

    public virtual void OnCollisionEnter (Collision col)
    {
        switch (col.gameObject.tag)
        {
        case "cone":
        case "baricade":
        case "fence":
        case "pole":
        case "garadge":
        case "block":
        case "pipe":
            carScript.Crashed();
            break;
        default:
            break;
        }
        
    }

    public virtual void Main ()
    {
    }

}
