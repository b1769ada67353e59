/*
 * Drives the player as example/Player.cs does, through Start and Frame, after setting the stub's
 * screen, tilt and frame time, then checks the scene's objects and what PlayerPrefs keeps.
 * Messages go in as text through SendMessage, as the phone app sends them. Each test first clears
 * PlayerPrefs, whose keys live in a file and would otherwise carry over.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    // Starts the player on a still phone of that size; the stored team's scene is built and
    // started, and its first frame is left to the test.
    private static GameObject Open(int width = 540, int height = 960)
    {
        Screen.width = width;
        Screen.height = height;
        Input.acceleration = Vector3.zero;
        Time.deltaTime = 0.1f;
        Player.Start();
        // The loader's frame asks for the stored team's level, which Frame then builds. Build
        // destroys the old objects first, so Find returns this scene's clock.
        Player.Frame();
        return GameObject.Find("GUIDateTime");
    }

    private static void Near(float x, float y, Vector3 position)
    {
        // The precision of 3 rounds both values to 3 decimals, so a float sum such as 0.49 plus
        // 0.02 still matches 0.51.
        Assert.Equal(x, position.x, 3);
        Assert.Equal(y, position.y, 3);
    }

    private static string Shown(System.DateTime date)
    {
        // For 09:05:07 this gives 09 at size 165, :05 at size 145 and :07 at size 30.
        return string.Format("<size=165>{0:D2}</size><size=145>:{1:D2}</size><size=30>:{2:D2}</size>", date.Hour, date.Minute, date.Second);
    }

    [Fact]
    public void ShowsTheTimeAndStoresTheTeamItStartedWith()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("lastTeamCode", "FRA");
        GameObject clock = Open();
        // Changed after the scene is built; the next frame is expected to write back FRA, the team
        // the scene started with.
        PlayerPrefs.SetString("lastTeamCode", "ARG");
        System.DateTime before = System.DateTime.Now;
        Player.Frame();
        string text = clock.guiText.text;
        // Either reading passes, since the second may turn over while the frame runs.
        Assert.True(text == Shown(before) || text == Shown(System.DateTime.Now), text);
        Assert.Equal("FRA", PlayerPrefs.GetString("lastTeamCode"));
    }

    [Fact]
    public void ColoursTheClockAndTheCodeWhiteUnlessSet()
    {
        PlayerPrefs.DeleteAll();
        GUIText clock = Open().guiText;
        GUIText code = GameObject.Find("GUICodePays").guiText;
        clock.material.color = code.material.color = new Color(0f, 0f, 0f, 1f);
        Player.Frame();
        Color white = new Color(1f, 1f, 1f, 1f);
        Assert.Equal(white, clock.material.color);
        Assert.Equal(white, code.material.color);

        // 51, 102 and 153 out of 255 are 0.2, 0.4 and 0.6, the colour expected on both texts.
        clock.gameObject.GetComponent<DateTime>().color = new Color32 { r = 51, g = 102, b = 153 };
        Player.Frame();
        Color set = new Color(0.2f, 0.4f, 0.6f, 1f);
        Assert.Equal(set, clock.material.color);
        Assert.Equal(set, code.material.color);
    }

    [Fact]
    public void ShowsOrHidesTheClockAndKeepsTheChoice()
    {
        PlayerPrefs.DeleteAll();
        GameObject clock = Open();
        Player.Frame();
        Assert.True(clock.guiText.enabled);
        Assert.Equal("true", PlayerPrefs.GetString("showHorloge"));

        clock.SendMessage("SetHorloge", "no");
        Player.Frame();
        Assert.False(clock.guiText.enabled);
        Assert.Equal("false", PlayerPrefs.GetString("showHorloge"));

        // A new scene is expected to read the stored false and start hidden.
        clock = Open();
        Player.Frame();
        Assert.False(clock.guiText.enabled);
        clock.SendMessage("SetHorloge", "true");
        Player.Frame();
        Assert.True(clock.guiText.enabled);
    }

    [Fact]
    public void ChangesTeamUnlessTheCodeIsStored()
    {
        PlayerPrefs.DeleteAll();
        GameObject clock = Open();
        Player.Frame();
        clock.SendMessage("ChangeTeamJersey", "FRA");
        Player.Frame();
        Assert.Equal("FRA", GameObject.Find("GUICodePays").guiText.text);
        Assert.Equal("FRA", PlayerPrefs.GetString("lastTeamCode"));

        // With ARG already stored, the request is expected to be ignored, so the scene stays FRA.
        PlayerPrefs.SetString("lastTeamCode", "ARG");
        GameObject.Find("GUIDateTime").SendMessage("ChangeTeamJersey", "ARG");
        Player.Frame();
        Assert.Equal("FRA", GameObject.Find("GUICodePays").guiText.text);
    }

    [Fact]
    public void MovesTheClockWithTheTiltAndWrapsAtTheEdges()
    {
        PlayerPrefs.DeleteAll();
        GameObject clock = Open();
        Player.Frame();
        Input.acceleration = new Vector3(1f, 0.5f, 0f);
        // Each call with true moves the clock once by the tilt: 0.49, 0.75 becomes 0.51, 0.76 for
        // a tilt of 1 and 0.5.
        clock.SendMessage("RotateGuiText", "true");
        Near(0.51f, 0.76f, clock.transform.position);
        Assert.Equal("1", PlayerPrefs.GetString("lastAcceleratorSet"));

        clock.transform.position.x = -0.4f;
        // Past the left edge x is expected to come back at 0.97 and past the right at 0.07, while
        // y keeps climbing by 0.01.
        clock.SendMessage("RotateGuiText", "true");
        Near(0.97f, 0.77f, clock.transform.position);
        clock.transform.position.x = 1.4f;
        clock.SendMessage("RotateGuiText", "true");
        Near(0.07f, 0.78f, clock.transform.position);

        clock.SendMessage("RotateGuiText", "false");
        Near(0.49f, 0.75f, clock.transform.position);
        Assert.Equal("0", PlayerPrefs.GetString("lastAcceleratorSet"));
    }

    [Fact]
    public void FitsTheCameraOnceAScene()
    {
        PlayerPrefs.DeleteAll();
        GameObject clock = Open();
        Camera camera = GameObject.Find("Main Camera").camera;
        Transform code = GameObject.Find("GUICodePays").transform;
        // Both texts are moved before the fitting frames and are expected back at Build's places.
        clock.transform.position.y = 0.5f;
        code.position.y = 0f;
        Player.Frame();
        Player.Frame();
        Near(0.49f, 0.75f, clock.transform.position);
        Near(0.49f, 0.584f, code.position);
        Assert.Equal(80f, camera.fieldOfView);
        Assert.Equal(0.1f, camera.transform.position.x, 3);

        // Each Open builds a new scene that fits again: 500 by 960 gives 74.7 and y 25.55, and 720
        // by 1280 gives 70 and y 27.1875.
        Open(500, 960);
        Player.Frame();
        camera = GameObject.Find("Main Camera").camera;
        Assert.Equal(74.7f, camera.fieldOfView);
        Near(0.1f, 25.55f, camera.transform.position);

        Open(720, 1280);
        Player.Frame();
        camera = GameObject.Find("Main Camera").camera;
        Assert.Equal(70f, camera.fieldOfView);
        Near(0.1f, 27.1875f, camera.transform.position);
    }

    [Fact]
    public void FollowsTheOrientation()
    {
        PlayerPrefs.DeleteAll();
        Open();
        Camera camera = GameObject.Find("Main Camera").camera;
        Player.Frame();
        Assert.Equal(80f, camera.fieldOfView);
        Assert.Equal(25f, camera.transform.position.y);

        // Turning the phone within the same scene is expected to fit again.
        Screen.width = 960;
        Screen.height = 540;
        Player.Frame();
        Assert.Equal(80f / 1.7f, camera.fieldOfView);
        Assert.Equal(30.5f, camera.transform.position.y);
    }

    [Fact]
    public void PicksTheTeamOfTheScene()
    {
        PlayerPrefs.DeleteAll();
        Open();
        Player.Frame();
        // The picker joins GameObject.live but not Player's scene list, so Frame never updates it
        // and the test sends Start and Update itself.
        SelectTeam picker = new GameObject("Picker").AddComponent<SelectTeam>();
        picker.lastTeamCode = picker.nTeamCode = "ARG";
        StringWriter log = new StringWriter();
        // Debug.Log writes to Console.Error, so this catches the codes the picker logs.
        System.Console.SetError(log);
        picker.gameObject.SendMessage("Start");
        picker.gameObject.SendMessage("Update");
        Assert.Equal("ARG", PlayerPrefs.GetString("lastTeamCode"));
        // Equal codes leave the level as BRA, the scene built from empty prefs.
        Assert.Equal("BRA", Application.loadedLevelName);

        picker.nTeamCode = "FRA";
        picker.gameObject.SendMessage("Update");
        // GameObject.live outlives this test, so the picker is removed to keep later Find calls
        // from reaching it.
        Object.Destroy(picker.gameObject);
        Player.Frame();
        Assert.Equal("FRA", GameObject.Find("GUICodePays").guiText.text);
        Assert.Equal("FRA", PlayerPrefs.GetString("lastTeamCode"));
        // Carriage returns are dropped so the check holds whatever line ending WriteLine uses.
        Assert.StartsWith("ARG\nFRA\n", log.ToString().Replace("\r", ""));
    }

    [Fact]
    public void ScrollsTheBannerSpinsTheLogoAndCentresTheTitle()
    {
        PlayerPrefs.DeleteAll();
        Open();
        Transform banner = GameObject.Find("Banner").transform;
        StringWriter log = new StringWriter();
        System.Console.SetError(log);
        Player.Frame();
        // One frame of 0.1 seconds moves the banner from 1.4 to 1.365 and turns the logo 5
        // degrees.
        Assert.Equal(1.365f, banner.position.x, 3);
        Assert.Equal(5f, GameObject.Find("Logo").transform.eulerAngles.y);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0f), GameObject.Find("Title").transform.position);
        Assert.Equal("540", log.ToString().Trim());

        banner.position.x = -0.58f;
        Player.Frame();
        Assert.Equal(1.4f, banner.position.x);
        Assert.Equal(10f, GameObject.Find("Logo").transform.eulerAngles.y);
    }
}
