/*
 * Runs a clock display on this object's GUIText and fits the main camera to the screen. Start
 * reads the stored team code and clock toggle from PlayerPrefs and finds the camera, which every
 * later step needs. Each Update first calls PerfectResolution, which sets the static ratioZoom and
 * camHeightDefault from the screen width on its first run only. ScreenOrientationLoad then reads
 * those two values every frame to choose portrait or landscape framing. The same Update writes the
 * time, colours this text and the object named GUICodePays, and lets LoadSetHorloge decide last
 * whether the clock is visible.
 */
using System;
using UnityEngine;

[Serializable]
public class DateTime : MonoBehaviour
{
    public Camera mCamera;
    public bool saveTeam;
    /// <summary>
    /// Black (all channels 0) counts as unset and becomes white on the first Update, and alpha is
    /// ignored and always drawn as 1.
    /// </summary>
    public Color32 color;
    public Vector3 input;
    private String lastTeamCode;

    private bool resolveScreen;
    private float accSpeed;
    public float amount;
    public String horloge;

    [NonSerialized]
    public static float ratioZoom;
    /// <summary>
    /// Camera height after PerfectResolution has fitted it, and portrait framing returns to this
    /// value.
    /// </summary>
    public float camHeightDefault;

    public DateTime ()
    {
        saveTeam = true;
        resolveScreen = true;
        accSpeed = 0.2f;
        amount = 50f;
    }

    public virtual void  Start  ()
    {
        // Load value of the last Team Selected
        saveTeam = true;
        lastTeamCode = PlayerPrefs.GetString("lastTeamCode");

        // Load value of the toggle clock Selected
        horloge = PlayerPrefs.GetString("showHorloge");

        //find main camera
        input = Vector3.zero;
        mCamera = GameObject.Find("Main Camera").camera;
        camHeightDefault = mCamera.transform.position.y;
    }

    public virtual void  Update  ()
    {
        PerfectResolution();

        // Hours
        System.DateTime date = System.DateTime.Now;

        // D2 pads each part to two digits, so 9:05:03 becomes 09:05:03, with the hour drawn
        // largest and the seconds smallest.
        guiText.text = String.Format("<size=165>{0:D2}</size><size=145>:{1:D2}</size><size=30>:{2:D2}</size>", date.Hour,date.Minute,date.Second);
        //Change GUIText Clock if color not set
        if((color.r == 0) && (color.g == 0) && (color.b == 0))
        {
            color.r = 255;
            color.g = 255;
            color.b = 255;
            guiText.material.color = new Color(color.r / 255f, color.g / 255f, color.b / 255f, 1);
            GameObject.Find("GUICodePays").guiText.material.color = new Color(color.r / 255f, color.g / 255f, color.b / 255f, 1);                   
        }
        else
        {
            guiText.material.color = new Color(color.r / 255f, color.g / 255f, color.b / 255f, 1);
            GameObject.Find("GUICodePays").guiText.material.color = new Color(color.r / 255f, color.g / 255f, color.b / 255f, 1);                  
        }

        // Save last team played
        if(saveTeam == true)
        {
            // Writes back the code read in Start, once, on the first frame.
            PlayerPrefs.SetString("lastTeamCode", lastTeamCode);
            saveTeam = false;
        }

        // horloge is read only in Start, and LoadSetHorloge below sets the same flag again from
        // PlayerPrefs, so the stored value decides what is shown.
        if(horloge == "true")
            guiText.enabled = true; // On active le script sur GUITexte de classe Date
            else
                guiText.enabled = false;
        
        ScreenOrientationLoad();
        LoadSetHorloge();
    }

    public virtual void  ChangeTeamJersey ( String  mTeamsCode  )
    {
        // Loads the scene named by the code only when it differs from the stored one and then
        // stores it, so repeat calls with the same code do nothing.
        if(PlayerPrefs.GetString("lastTeamCode") != mTeamsCode)
        {
            Application.LoadLevel(mTeamsCode);
            PlayerPrefs.SetString("lastTeamCode", mTeamsCode);
        }
    }

    public virtual void  SetHorloge ( String  showHorloge  )
    {
        // Any value other than true is stored as false.
        if(showHorloge == "true")
            PlayerPrefs.SetString("showHorloge", "true");
            else
                PlayerPrefs.SetString("showHorloge", "false");
    }

    public virtual void  LoadSetHorloge ()
    {
        if(PlayerPrefs.HasKey("showHorloge"))
        {
            if(PlayerPrefs.GetString("showHorloge") == "true")
            {
                guiText.enabled = true;
            }
            else
            {
                guiText.enabled = false;
            }
        }
        else
        {
            // With no stored choice yet the clock is shown, and that default is saved.
            guiText.enabled = true;
            PlayerPrefs.SetString("showHorloge", "true");
        }
    }

    public virtual void  RotateGuiText ( bool  mAccelerator  )
    {
        int accelerator;

        if(mAccelerator)
            accelerator = 1;
            else
                accelerator = 0;

        if(!PlayerPrefs.GetString("lastAcceleratorSet").Equals(accelerator))
        {
            // Rotation if the accelerator is set
            if(accelerator == 1)
            {
                // Wraps the text back into view: x = -0.4 becomes 0.95, and x = 1.4 becomes 0.05.
                if(transform.position.x < -0.3f)
                    transform.position = new Vector3(transform.position.x + 1.35f, transform.position.y, transform.position.z);
                    
                if(transform.position.x > 1.3f)
                    transform.position = new Vector3(transform.position.x - 1.35f, transform.position.y, transform.position.z);

                // Rotate text GUI for Input Accelerator
                input = new Vector2(Input.acceleration.x,Input.acceleration.y);
                // Moves by the tilt's x and y scaled by accSpeed times deltaTime, so the speed
                // does not depend on frame rate.
                transform.Translate(input * (accSpeed * Time.deltaTime));

            }
            // Default Rotation GUIText (Clock)
            else {
                    transform.position = new Vector3(0.49f,transform.position.y, transform.position.z);
                    transform.position = new Vector3(transform.position.x, .75f, transform.position.z);
                }
            PlayerPrefs.SetInt("lastAcceleratorSet",accelerator);
        }
    }

    public virtual void  PerfectResolution()
    {
        // resolveScreen is cleared at the end, so the fitting runs once, on the first Update.
        if(resolveScreen == true)
        {
            float newCamY = 0;
            int w = Screen.width;
            GameObject.Find("GUIDateTime").transform.position = new Vector3(GameObject.Find("GUIDateTime").transform.position.x, .75f, GameObject.Find("GUIDateTime").transform.position.z);
            // GUICodePays sits 0.166 below the clock, at y 0.584.
            GameObject.Find("GUICodePays").transform.position = new Vector3(GameObject.Find("GUICodePays").transform.position.x, GameObject.Find("GUIDateTime").transform.position.y - .166f, GameObject.Find("GUICodePays").transform.position.z);

            // Width 540 is the reference, with field of view 80 and the camera height unchanged.
            if(w == 540)
            {
                ratioZoom = 80;
            } 
            else
                if(w == 500)
            {
                ratioZoom = 74.7f;
                mCamera.transform.position = new Vector3(mCamera.transform.position.x, 25.55f, mCamera.transform.position.z);

            }
            else
            {
                // Integer division truncates: for w = 720, 57600 / 540 = 106, then / 10 = 10, so
                // ratioZoom = 80 - 10 = 70.
                ratioZoom = w * 80 / 540 / 10;
                ratioZoom = 80 - ratioZoom;
               
                // Raises the camera by ratioZoom/800 of its height: at y = 20 with ratioZoom 70,
                // newCamY = 1.75, giving 21.75.
                newCamY = ratioZoom * mCamera.transform.position.y / 80 / 10;
                mCamera.transform.position = new Vector3(mCamera.transform.position.x, mCamera.transform.position.y + newCamY, mCamera.transform.position.z);            
            }
            mCamera.fieldOfView = ratioZoom;
            // Because the fitting runs once, this 0.1 shift on x is applied only once.
            mCamera.transform.position = new Vector3(mCamera.transform.position.x + .1f, mCamera.transform.position.y, mCamera.transform.position.z);
            camHeightDefault = mCamera.transform.position.y;

            resolveScreen = false;
        }
    }

    public virtual void  ScreenOrientationLoad()
    {
        // Portrait uses the computed field of view and the fitted height, and landscape narrows it
        // by 1.7 and moves the camera higher.
        if(Screen.width < Screen.height)
        {
            mCamera.fieldOfView = ratioZoom;
            mCamera.transform.position = new Vector3(mCamera.transform.position.x, camHeightDefault, mCamera.transform.position.z);
        }
        else
        {			
            // For example, a ratioZoom of 70 gives about 41.2 degrees.
            mCamera.fieldOfView = ratioZoom / 1.7f;
            mCamera.transform.position = new Vector3(mCamera.transform.position.x, 30.5f, mCamera.transform.position.z); // Clock HORIZONTAL
        }
    }
    
    public virtual void Main() {}
}
