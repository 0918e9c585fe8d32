/*
 * Provides an on-screen steering wheel driven by a single touch. Update tracks the finger that
 * first touched inside the wheel's rectangle. It turns the change in that finger's angle around
 * the wheel's center into rotation, clamped to plus or minus maksimumDonusAcisi. After release,
 * Update returns the rotation toward zero. OnGUI draws the texture rotated by that amount, and
 * EgimiAl gives the rotation to the truck as a fraction.
 */
using System;
using UnityEngine;

[Serializable]
public class Direksiyon : MonoBehaviour
{
    public float maksimumDonusAcisi = 0;
    public float direksiyonEbat = 0;
    public Vector2 deltaPivot = default(Vector2);
    public float direksiyonDuzelmeHizi = 0;
    public Texture2D direksiyonTexture = default(Texture2D);
    private float direksiyonEgim = default(float);
    private bool direksiyonTutuluyor = default(bool);
    private Rect direksiyonKonum = default(Rect);
    private Vector2 direksiyonMerkez = default(Vector2);
    private float direksiyonEskiEgim = default(float);
    private int parmakId = 0;

    /// <summary>
    /// Any values serialized on the component in the scene replace these defaults.
    /// </summary>
    public Direksiyon()
    {
        maksimumDonusAcisi = 500f;
        direksiyonEbat = 256f;
        deltaPivot = Vector2.zero;
        direksiyonDuzelmeHizi = 200f;
        parmakId = -1;
    }

    public virtual void Start()
    {
        direksiyonTutuluyor = false;
        // GUI rectangles count y from the top, so this places the wheel 25 pixels in from the
        // bottom-left corner.
        direksiyonKonum = new Rect(25, Screen.height - direksiyonEbat - 25, direksiyonEbat, direksiyonEbat);
        // The center is converted to touch coordinates, which count y from the bottom. With a
        // 720-pixel screen and size 256, the rect y is 439 and the center is (153, 153).
        direksiyonMerkez = new Vector2(direksiyonKonum.x + direksiyonKonum.width * 0.5f, (Screen.height - direksiyonKonum.y) - (direksiyonKonum.height * 0.5f));
        direksiyonEgim = 0;
    }

    public virtual float EgimiAl()
    {
        // While clamped, the result lies in -1..1; for example, 250 over the default 500 gives
        // 0.5.
        return direksiyonEgim / maksimumDonusAcisi;
    }

    public virtual void OnGUI()
    {
        Matrix4x4 m = GUI.matrix;
        // The rotation applies only to this draw; the saved matrix is restored so other GUI is not
        // turned.
        GUIUtility.RotateAroundPivot(direksiyonEgim, direksiyonKonum.center + deltaPivot);
        GUI.Box(direksiyonKonum, direksiyonTexture, GUI.skin.label);
        GUI.matrix = m;
    }

    public virtual void Update()
    {
        if (direksiyonTutuluyor)
        {
            Vector2 touch = default(Vector2);
            foreach(Touch finger in Input.touches)
            {
                if(finger.fingerId == parmakId)
                {
                    touch = finger.position;
                    if(finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled)
                    {
                        direksiyonTutuluyor = false;
                    }
                }
            }
            // Vector2.Angle is unsigned (0..180) from straight up, so the side of the center
            // chooses the sign. Only the change since the last frame is added: on the right side,
            // going from 30 to 40 adds 10.
            float a = Vector2.Angle(Vector2.up, touch - direksiyonMerkez);
            // Touches within 20 pixels of the center are ignored, because there the angle swings
            // sharply with small moves.
            if(Vector2.Distance(touch, direksiyonMerkez) > 20)
            {
                if(touch.x > direksiyonMerkez.x)
                direksiyonEgim += a - direksiyonEskiEgim;
                else
                direksiyonEgim -= a - direksiyonEskiEgim;
            }
            if(direksiyonEgim > maksimumDonusAcisi)
            direksiyonEgim = maksimumDonusAcisi;
            else if(direksiyonEgim < -maksimumDonusAcisi)
            direksiyonEgim = -maksimumDonusAcisi;
            direksiyonEskiEgim = a;
        }
        else
        {
            foreach(Touch finger in Input.touches)
            {
                if(finger.phase == TouchPhase.Began)
                {
                    // Touch y is flipped to GUI coordinates before testing it against the
                    // rectangle.
                    if(direksiyonKonum.Contains(new Vector2(finger.position.x, Screen.height - finger.position.y)))
                    {
                    direksiyonTutuluyor = true;
                    direksiyonEskiEgim = Vector2.Angle(Vector2.up, finger.position - direksiyonMerkez);
                    parmakId = finger.fingerId;
                    }
                }
            }
            if(!Mathf.Approximately(0, direksiyonEgim))
            {
                // The wheel returns at direksiyonDuzelmeHizi degrees per second, e.g. 200 × 0.02 s
                // = 4 per frame. It snaps to zero once the step would overshoot.
                float a = direksiyonDuzelmeHizi * Time.deltaTime;
                if(Mathf.Abs(a) > Mathf.Abs(direksiyonEgim))
                direksiyonEgim = 0;
                else if(direksiyonEgim > 0)
                direksiyonEgim -= a;
                else
                direksiyonEgim += a;
            }
        }
    }

    public virtual void Main()
    {
    }
}
