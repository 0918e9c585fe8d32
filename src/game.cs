/*
 * Level controller that counts down the clock, collects failure and parking reports, and shows the
 * result menus with ads. Car, Cargo, Trailer and the parking spots write into it. A crash, lost
 * cargo or time-out stops the clock and, after timerDelay seconds, shows the crashed menu. Parking
 * the car, plus the trailer if one existed in Awake, completes the level at once. OnGUI draws the
 * clock, parking and connection icons and the result banners from the same flags.
 */
using System;
using UnityEngine;

[Serializable]
public class game : MonoBehaviour
{
    public GameObject nguiMenuCrashed = default(GameObject);
    public GameObject nguiMenuNextLevel = default(GameObject);
    private bool restartLevel = default(bool);
    private bool nextLevel = default(bool);
    private bool setTimer = default(bool);
    private float timer = default(float);
    public float timerDelay = 0f;
    private bool runTimer = true;
    public float timeLeft = 0f;
    private int min = 0;
    private int sec = 0;
    public GUISkin skin = default(GUISkin);
    private bool outOfTime = default(bool);
    private bool crashed = default(bool);
    private bool cargoLost = default(bool);
    private GameObject trailerObject = default(GameObject);
    private GameObject carObject = default(GameObject);
    [HideInInspector]
    public bool carParked = default(bool);
    [HideInInspector]
    public bool trailerParked = default(bool);
    private Car carScript = default(Car);
    private bool isTrailer = default(bool);
    [HideInInspector]
    public bool connected = default(bool);
    private bool help = default(bool);
    public Texture2D connectedTex = default(Texture2D);
    public Texture2D disConnectedTex = default(Texture2D);
    public GoogleMobileAdsDemoScript adLoader = default(GoogleMobileAdsDemoScript);

    public virtual void Awake ()
    {
        carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
        trailerObject = GameObject.FindGameObjectWithTag("trailer");
        // Unity's object-to-bool conversion makes this true only if a trailer was found, which
        // decides whether completion also needs trailerParked.
        isTrailer = trailerObject;
    }

    public virtual void Start ()
    {
        adLoader = GameObject.Find("ADLoader").GetComponent<GoogleMobileAdsDemoScript>();
    }

    public virtual void Update ()
    {
        // Minutes and seconds come from timeLeft before this frame's decrement; for example, 125.7
        // gives 2 and 5.
        min = (int)(timeLeft / 60);
        sec = (int)(timeLeft % 60);

        if(runTimer)
        {
            // OutOfTime clears runTimer, so reaching zero triggers it only once.
            if (timeLeft > 0)
                timeLeft -= Time.deltaTime;
            else
            {
                timeLeft = 0;
                OutOfTime();
            }
        }

        if(setTimer)
        {
            // After timerDelay seconds the timer restarts and the check repeats, but the
            // active-menu checks keep each menu from being shown twice.
            if (timer < timerDelay)
                timer += Time.deltaTime;
            else
            {
                timer = 0;
                // restartLevel is checked first, so a failure outranks a pending next level here.
                if(restartLevel)
                {
                    if(!nguiMenuCrashed.gameObject.activeSelf)
                    {
                        ShowCrashedMenu();
                        print("show crashed menu");
                    }
                    
                }
                else if(nextLevel)
                {
                    if(!nguiMenuNextLevel.gameObject.activeSelf)
                    {
                        ShowNextLevelMenu();
                        print("show next level menu");
                    }
                }
            }
        }
        
        if(isTrailer)
        {
            // Completion is guarded by the menu's active state, and ShowNextLevelMenu activates
            // that menu, so NextLevel runs only once.
            if(carParked && trailerParked && !nguiMenuNextLevel.gameObject.activeSelf)
            {
                NextLevel();
                ShowNextLevelMenu();
                print("show next level menu");
            }
        }else
        {
            if(carParked && !nguiMenuNextLevel.gameObject.activeSelf)
            {
                    NextLevel();
                    ShowNextLevelMenu();
                    print("show next level menu");
            }
        }
        
          
    }

    /// <summary>
    /// Each failure method stops the clock and arms the delayed crashed menu. The truck's Crashed
    /// and LostObject set its own flag before calling here, so only OutOfTime passes the flag back.
    /// </summary>
    public virtual void OutOfTime()
    {
        outOfTime = true;
        setTimer = true;
        restartLevel = true;
        runTimer = false;
        carScript.OutOfTime();
    }

    public virtual void CargoLost()
    {
        cargoLost = true;
        setTimer = true;
        restartLevel = true;
        runTimer = false;
    }

    public virtual void Crashed()
    {
        crashed = true;
        setTimer = true;
        restartLevel = true;
        runTimer = false;
    }

    public virtual void NextLevel()
    {
        // Saves the next scene index under "Level" so progress survives a restart.
        PlayerPrefs.SetInt("Level", Application.loadedLevel + 1);
        PlayerPrefs.Save();
        nextLevel = true;
        setTimer = true;
        runTimer = false;
        // Clear makes the truck brake to a stop.
        carScript.Clear();
    }

    public virtual void RestartLevel ()
    {
        Application.LoadLevel(Application.loadedLevel);
        HideBanner();
    }

    public virtual void ShowCrashedMenu()
    {
        // The menu becomes active only if at least one failure flag is set.
        nguiMenuCrashed.SetActive(crashed || outOfTime || cargoLost);
        ShowAD();
        ShowBanner();
    }

    public virtual void ShowNextLevelMenu()
    {
        nguiMenuNextLevel.SetActive(nextLevel);
        ShowAD();
        ShowBanner();
    }

    public virtual void ShowAD()
    {
        adLoader.ShowInterstitial();
    }

    public virtual void ShowBanner()
    {
        adLoader.ShowBanner();
    }

    public virtual void HideBanner()
    {
        adLoader.HideBanner();
    }

    public virtual void LoadNewLevel()
    {
        // After the last scene in the build, play returns to scene 0.
        int lastLevel = Application.levelCount - 1;
        int currentLevel = Application.loadedLevel;
        
        if (currentLevel < lastLevel)
            Application.LoadLevel(currentLevel + 1);
        else
            Application.LoadLevel(0);
        HideBanner();
    }

    public virtual void OnGUI ()
    {
        GUI.skin = skin;
        string value = FormatTime();
        
        // Labels use style names from the assigned skin.
        GUI.Label(new Rect(-300, 0, 200, 30), value, "time");
        if(!carParked)
            GUI.Label(new Rect(500, 10, 118.666664f, 38.666668f), string.Empty, "cnpark");
        else if(carParked)
            GUI.Label(new Rect(500, 10, 118.666664f, 38.666668f), string.Empty, "cpark");

        if(isTrailer)
        {
            if(connected)
            {
                if(!trailerParked)
                    GUI.Label(new Rect(612, 30, 144.66667f, 20), string.Empty, "tnpark");
                else
                    GUI.Label(new Rect(612, 30, 144.66667f, 20), string.Empty, "tpark");
            }
            else
            {
                if(!trailerParked)
                    GUI.Label(new Rect(640, 30, 144.66667f, 20), string.Empty, "tnpark");
                else
                    GUI.Label(new Rect(640, 30, 144.66667f, 20), string.Empty, "tpark");
            }
        }

        // Swaps the connect pad's texture each frame to show whether the guide is attached.
        if(connected)
        GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture = connectedTex;
        else
        GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture = disConnectedTex;

        // Failure banners are centered with integer math; a 1280-pixel screen puts the 438-wide
        // crash banner at x 421. crashed outranks outOfTime, which outranks cargoLost.
        if(crashed)
        GUI.Label(new Rect((Screen.width - 438) / 2, (Screen.height - 65) / 2, 438, 65), string.Empty, "crashed");
        else if(outOfTime)
        GUI.Label(new Rect((Screen.width - 624) / 2, (Screen.height - 65) / 2, 624, 65), string.Empty, "outoftime");
        else if(cargoLost)
        GUI.Label(new Rect((Screen.width - 576) / 2, (Screen.height - 65) / 2, 576, 65), string.Empty, "cargolost");

        if(nextLevel)
        GUI.Label(new Rect((Screen.width - 454) / 2, (Screen.height - 94) / 2, 454, 94), string.Empty, "clear");

    }

    /// <summary>
    /// Pads minutes and seconds to two digits, so 2 and 5 give "02:05"; 100 minutes would give
    /// three digits.
    /// </summary>
    public virtual string FormatTime()
    {
        string str;
        if (min < 10)
            str = "0" + min.ToString() + ":";
        else
            str = min.ToString() + ":";

        if (sec < 10)
            str = str + "0" + sec.ToString();
        else
            str = str + sec.ToString();

        return str;
    }

    public virtual void Main ()
    {
    }

}
