/*
 * Coupling point that attaches the trailer to the truck's hook. MakeConnection makes the guide
 * kinematic and starts a glide, which FixedUpdate advances until the guide reaches the hook and
 * becomes its child. DisconnectTrailer unparents the guide and returns it to physics. Update
 * reports the kinematic state to the game script as the connected flag.
 */
using System;
using UnityEngine;

[Serializable]
public class Guide : MonoBehaviour
{
    public float connectSpeed = 0f;
    private Vector3 cPos = default(Vector3);
    private Vector3 hookPos = default(Vector3);
    private float timer = default(float);
    private bool connect = default(bool);
    private GameObject hookObj = default(GameObject);
    private game gameScript = default(game);

    public virtual void Start ()
    {
        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
    }

    public virtual void Update ()
    {
        if(gameObject.GetComponent<Rigidbody>().isKinematic)
        gameScript.connected = true;
        else
        gameScript.connected = false;
    }

    public virtual void FixedUpdate ()
    {
        ConnectTrailer();
    }

    public virtual void MakeConnection ()
    {
        this.GetComponent<Rigidbody>().isKinematic = true;
        cPos = this.transform.position;
        hookObj = GameObject.FindGameObjectWithTag("hook");
        hookPos = hookObj.transform.position;
        connect = true;
    }

    public virtual void DisconnectTrailer()
    {
        gameObject.transform.parent = null;
        this.GetComponent<Rigidbody>().isKinematic = false;
    }

    public virtual void ConnectTrailer ()
    {
        if (connect)
        {
            if (timer < 1)
            {
                // timer runs from 0 to 1, so the glide takes 1/connectSpeed seconds, e.g. 0.5 s
                // for connectSpeed 2; inside FixedUpdate, Time.deltaTime is the fixed step.
                timer += connectSpeed * Time.deltaTime;
                // The hook position is resampled each step so the guide lands on it even while the
                // truck moves.
                hookPos = hookObj.transform.position;
                transform.position = Vector3.Lerp(cPos, hookPos, timer);
            }
            else
            {
                transform.position = hookPos;
                connect = false;
                timer = 0;
                // Parenting makes the guide follow the hook from then on.
                gameObject.transform.parent = hookObj.transform;
            }
        }
    }

    public virtual void Main ()
    {
    }

}
