/*
 * Runs the game without Unity's player. Main builds the scene with GameScene and runs half a
 * second of frames. It then takes one command per line from standard input until quit, the end of
 * input or a quit request. The commands that touch the game (wait, click, press, move, release and
 * key) each end by running frames through EngineLoop.RunFrame, so the next show sees their
 * effects. Show lists the active objects and then reads the singletons that the game's scripts
 * set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game: builds the scene, then reads commands from standard input, one
/// a line, and runs the frames, taps, drags and keys that they ask for. Each frame is 1/60 s.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // The path is relative, so the default prefs file lands in the working directory; --prefs
        // replaces it.
        PlayerPrefs.FilePath = "playerprefs.txt";
        bool testMode = false;
        int testLevel = 0;
        // Arguments are read as flag and value pairs. An unknown flag is skipped together with its
        // value, and an odd last argument is ignored. "--test-level 3" sets testMode and level 3;
        // a value that is not a number throws FormatException.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
                PlayerPrefs.FilePath = args[i + 1];
            else if (args[i] == "--test-level")
            {
                testMode = true;
                testLevel = int.Parse(args[i + 1]);
            }
        }
        GameScene.Build(testMode, testLevel);
        // 0.5 s is 30 frames, so Start and the first Updates have run before the first command.
        Wait(0.5f);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are comments, and a false result from Run ends
            // the loop.
            if (line.Length > 0 && !line.StartsWith("#") && !Run(line))
                break;
        }
        return 0;
    }

    /// <summary>
    /// Runs one command; false for quit.
    /// </summary>
    public static bool Run(string line)
    {
        // The line is non-empty after trimming, so w[0] exists. A command missing its arguments
        // throws IndexOutOfRangeException, which Main does not catch.
        string[] w = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "wait":
                Wait(Num(w[1]));
                break;
            case "click":
                Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
                break;
            case "press":
            // Both commands hold the button down at (x, y), and one frame then runs so the game
            // sees it.
            case "move":
                Input.SetMouse(new Vector3(Num(w[1]), Num(w[2]), 0), true);
                Wait(0);
                break;
            case "release":
                // Release keeps the last pointer position.
                Input.SetMouse(Input.mousePosition, false);
                Wait(0);
                break;
            case "key":
                // The name must match a KeyCode member exactly, as in "key Escape", because
                // Enum.Parse is case-sensitive here and throws on any other name.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Wait(0);
                break;
            case "show":
                Console.Write(Show());
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return true;
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Runs the frames of S seconds, and at least one.
    /// </summary>
    static void Wait(float seconds)
    {
        // Rounded to whole 1/60 s frames: 0.5 gives 30, 0.1 gives 6 and 0 still gives 1.
        int frames = Math.Max(1, (int)Math.Round(seconds * 60));
        for (int i = 0; i < frames && !Application.quitRequested; i++)
            EngineLoop.RunFrame(1f / 60);
    }

    /// <summary>
    /// Taps the button on the n-th active object of that name, in one frame.
    /// </summary>
    static void Click(string name, int n)
    {
        foreach (GameObject go in ActiveObjects())
        {
            // --n runs only for objects with that name and a Button, so n counts matching buttons
            // in hierarchy order. An n of 0 or less never reaches zero and ends in "no active
            // button".
            if (go.name == name && go.GetComponent<Button>() != null && --n == 0)
            {
                try
                {
                    go.GetComponent<Button>().onClick.Invoke();
                }
                catch (Exception e)
                {
                    // An exception from the handler is logged, and the frame still runs.
                    Debug.LogError(e);
                }
                Wait(0);
                return;
            }
        }
        Console.WriteLine("no active button " + name);
    }

    static List<GameObject> ActiveObjects()
    {
        List<GameObject> list = new List<GameObject>();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            // Passing false skips inactive objects and everything below them, so an inactive root
            // adds nothing.
            foreach (Transform t in root.GetComponentsInChildren<Transform>(false))
                list.Add(t.gameObject);
        }
        return list;
    }

    static string PathOf(Transform t)
    {
        // Gives paths such as SceneStart/Canvas/MainWindow/Btn_OnSkinClick.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// What the screen shows: the active texts, text meshes, images and buttons, then the ball, the
    /// camera, the colours and the game's state.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in ActiveObjects())
        {
            string parts = "";
            if (go.GetComponent<Text>() != null)
                parts += " text \"" + go.GetComponent<Text>().text + "\"";
            if (go.GetComponent<TextMesh>() != null)
                parts += " textmesh \"" + go.GetComponent<TextMesh>().text + "\" z=" + go.transform.position.z.ToString("F2", CultureInfo.InvariantCulture);
            Image image = go.GetComponent<Image>();
            if (image != null)
                parts += " image " + (image.sprite != null ? image.sprite.name : "none") + " fill=" + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture);
            if (go.GetComponent<Button>() != null)
                parts += " button";
            if (parts.Length > 0)
                sb.AppendLine(PathOf(go.transform) + ":" + parts);
        }
        CPlayer ball = CPlayer.Instance;
        // Before CPlayer.Instance is set, only the object lines and "loading" are printed.
        if (ball == null)
            return sb.AppendLine("loading").ToString();
        sb.AppendLine("ball pos=" + ball.transform.position + " material=" + ball.gamesphere.GetComponent<MeshRenderer>().material.name
            + " kinematic=" + ball.GetComponent<Rigidbody>().isKinematic + " collider=" + (ball.sphereCollider.enabled ? "on" : "off")
            + " trail=" + (ball.sphereTrail.activeSelf ? "on" : "off"));
        if (Schismatic.Instance != null)
            sb.AppendLine("broken pieces=" + Schismatic.Instance.ballsChunk.Count + " color=" + Schismatic.Instance.ballsChunk[0].material.color);
        Camera cam = CameraBehavior.Instance.camera;
        // A clone of PassParticle under the camera is found by its default "(Clone)" name.
        sb.AppendLine("camera pos=" + cam.transform.position + " rect=" + cam.rect + " particle=" + (cam.transform.Find("PassParticle(Clone)") != null ? "on" : "off"));
        sb.AppendLine("background " + GameScene.backgroundStart.color + " " + GameScene.backgroundEnd.color);
        Material[] fence = ChangeDangerTypeTrigger.Instance.meshrenderer.materials;
        sb.AppendLine("theme road=" + GameScene.road.color + " barrier=" + GameScene.barrier.color + " fence=" + fence[2].color + " " + fence[4].color);
        Quaternion turn = RoadMgr.Instance.curRoadClip.transform.Find("Turning").localRotation;
        // For a rotation about y alone, y = sin(θ/2) and w = cos(θ/2), so 2·atan2 gives θ. Adding
        // 720 and taking % 360 brings it into [0, 360): a turn of −90 gives 630 and then 270.0.
        sb.AppendLine("turn angle=" + ((2 * Math.Atan2(turn.y, turn.w) * 180 / Math.PI + 720) % 360).ToString("F1", CultureInfo.InvariantCulture));
        SceneControl game = SceneControl.Instance;
        sb.AppendLine("state level=" + game.CurLevel + " best=" + game.historyMaxScore + " score=" + game.PlayScore + " gems=" + game.PlayCoin
            + " playing=" + game.isPlaying + " danger=" + game.CurDangerType + " vibration=" + VibrationMgr.Instance.Vibration_onoff
            + " skin=" + SkinMgr.Instance.CurSkinIndex + " road=" + RoadMgr.Instance.curRoadClip.name);
        return sb.ToString();
    }
}
