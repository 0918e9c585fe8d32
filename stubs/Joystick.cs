// A small working replacement for the on-screen pad script: it counts the fingers on its own
// GUITexture.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public int tapCount = 0;

    public virtual void Update ()
    {
        GUITexture pad = GetComponent<GUITexture>();
        tapCount = 0;
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && pad.HitTest(touch.position))
                tapCount++;
        }
    }
}
