/*
 * Drives the built example program end to end. Each test writes a fresh or seeded PlayerPrefs
 * file, starts example.dll on it through dotnet, feeds a script of commands on standard input and
 * reads everything it prints. Play cuts that output into one piece per show, and the helpers pull
 * numbers or lines out of a piece with regular expressions. Tests compare pieces from the same run
 * in order, and some reuse one prefs file across runs to check what was saved. Parallel runs are
 * switched off for the whole test assembly, which covers both test classes.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game played in the example, each test in a process and a PlayerPrefs file of its own.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Clicks the start button by name to begin a run; Crash and several tests build on this
    /// prefix.
    /// </summary>
    const string Start = "click Btn_OnStartGameClick\n";
    // Steers left into the type2 obstacle at x -2, z 15 while type2 is the danger type.
    const string Crash = Start + "press 540 960\nmove 340 960\nrelease\nwait 1.6\n";

    /// <summary>
    /// The three themes a show may print, each as its background line and its theme line. Start-up
    /// and the W key must land on one of them, so these strings must match the program's printed
    /// format exactly.
    /// </summary>
    static readonly string[][] Themes = {
        new[] { "background RGBA(0.200, 0.400, 0.800, 1.000) RGBA(0.600, 0.800, 1.000, 1.000)", "theme road=RGBA(0.900, 0.900, 0.900, 1.000) barrier=RGBA(1.000, 0.300, 0.300, 1.000)" },
        new[] { "background RGBA(0.800, 0.400, 0.200, 1.000) RGBA(1.000, 0.800, 0.600, 1.000)", "theme road=RGBA(0.300, 0.300, 0.300, 1.000) barrier=RGBA(0.200, 0.800, 0.200, 1.000)" },
        new[] { "background RGBA(0.300, 0.100, 0.500, 1.000) RGBA(0.700, 0.500, 0.900, 1.000)", "theme road=RGBA(0.600, 0.600, 0.200, 1.000) barrier=RGBA(0.100, 0.500, 1.000, 1.000)" }
    };

    /// <summary>
    /// Path.GetTempFileName creates an empty file with a unique name; content seeds saved keys as
    /// key=value lines, the same form that StartUp appends later.
    /// </summary>
    static string NewPrefs(string content = "")
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, content);
        return path;
    }

    /// <summary>
    /// What each show printed, with the log lines before it.
    /// </summary>
    static string[] Play(string prefs, string commands, string args = "")
    {
        // The program is started from the test output folder, where example.dll must sit; args
        // goes after the prefs path, as in --test-level 2.
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "example.dll --prefs " + prefs + " " + args);
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.WorkingDirectory = AppContext.BaseDirectory;
        using (Process p = Process.Start(info))
        {
            // All commands are written and stdin is closed before reading, so the program meets
            // end of input after the last command; reading stdout to the end then lasts until it
            // stops writing.
            p.StandardInput.Write(commands);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // The zero-width lookbehind splits just after each state line, so each piece ends with
            // its own state line and whatever follows the last one is a final extra piece;
            // 'a\nstate x\nb\nstate y\n' gives 'a\nstate x\n', 'b\nstate y\n' and ''.
            return Regex.Split(output, "(?<=\nstate [^\n]*\n)");
        }
    }

    /// <summary>
    /// Runs on a new empty prefs file, so nothing saved by another test is read.
    /// </summary>
    static string[] Fresh(string commands, string args = "")
    {
        return Play(NewPrefs(), commands, args);
    }

    static float Get(string show, string pattern)
    {
        // Parses group 1 of the first match with the invariant culture, so the decimal point reads
        // the same on any machine; if the pattern is absent the group is empty and float.Parse
        // throws, failing the test.
        return float.Parse(Regex.Match(show, pattern).Groups[1].Value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Both patterns read a printed pos=(x, y, z): BallX takes the first number, BallZ and CameraZ
    /// the third.
    /// </summary>
    static float BallX(string show) { return Get(show, @"ball pos=\(([-\d.]+),"); }
    static float BallZ(string show) { return Get(show, @"ball pos=\([-\d.]+, [-\d.]+, ([-\d.]+)\)"); }
    static float CameraZ(string show) { return Get(show, @"camera pos=\([-\d.]+, [-\d.]+, ([-\d.]+)\)"); }
    static float Fill(string show) { return Get(show, @"progress: image none fill=([\d.]+)"); }
    /// <summary>
    /// Turn and Road return the matched text, or an empty string when nothing matches, so
    /// comparisons between pieces still run.
    /// </summary>
    static string Turn(string show) { return Regex.Match(show, "turn angle=[^\n]*").Value; }
    static string Road(string show) { return Regex.Match(show, @"theme road=RGBA\([^)]*\)").Value; }
    /// <summary>
    /// The backreference forces both fence colours to repeat the barrier's first three channels
    /// with alpha 0.500; barrier=RGBA(1.000, 0.300, 0.300, 1.000) needs fence=RGBA(1.000, 0.300,
    /// 0.300, 0.500) twice.
    /// </summary>
    const string FenceTakesBarrier = @"barrier=RGBA\(([\d., ]+), 1\.000\) fence=RGBA\(\1, 0\.500\) RGBA\(\1, 0\.500\)";

    [Fact]
    public void StartUp_ReadsTheSavedStateOwnsSkinOneAndFadesToATheme()
    {
        string prefs = NewPrefs();
        // The first run writes its defaults to the file. Later runs read the appended keys, giving
        // level 3 and best 42, and --test-level 2 shows level 2 over the stored 3.
        string first = Play(prefs, "wait 0.5\nshow\n")[0];
        Assert.Contains("state level=1 best=0 score=0 gems=0 playing=False danger=type2 vibration=False skin=1 road=r_start(Clone)", first);
        Assert.Contains(Themes, t => first.Contains(t[0]) && first.Contains(t[1]));
        string saved = File.ReadAllText(prefs);
        Assert.Contains("Key_FirstEnterGame=1", saved);
        Assert.Contains("Key_SkinStatus=1:1, 1;", saved);
        File.AppendAllText(prefs, "Key_curLevel=3\nKey_historyMaxScore=42\n");
        Assert.Contains("state level=3 best=42", Play(prefs, "show\n")[0]);
        Assert.Contains("state level=2 best=42", Play(prefs, "show\n", "--test-level 2")[0]);
    }

    [Fact]
    public void MainMenu_ShowsTheLevelsAndPastTheLastClipARandomStage()
    {
        string show = Play(NewPrefs("Key_curLevel=4\n"), "show\n")[0];
        Assert.Contains("MainWindow/currentProgress: text \"4\"", show);
        Assert.Contains("MainWindow/nextProgress: text \"5\"", show);
        // Three clips and LevetSelect 2: Range(1, 3) picks stage 1 or 2.
        Assert.Matches(@"road=r_(start|turns)\(Clone\)", show);
    }

    [Fact]
    public void Vibration_FlipsTheStoredSettingAndIconAndACrashVibratesOnlyWhenOn()
    {
        // With the setting off, a crash logs no vibrate call. The second and third runs share one
        // prefs file, so the setting switched on is read back at the next start, where one more
        // click turns it off.
        Assert.DoesNotContain("Handheld.Vibrate", Fresh(Crash + "show\n")[0]);
        string prefs = NewPrefs();
        string[] on = Play(prefs, "click Btn_OnShakeSetClick\nshow\n" + Crash + "show\n");
        Assert.Contains("Btn_OnShakeSetClick: image shake_on", on[0]);
        Assert.Contains("vibration=True", on[0]);
        Assert.Contains("Handheld.Vibrate", on[1]);
        string[] next = Play(prefs, "show\nclick Btn_OnShakeSetClick\nshow\n");
        Assert.Contains("Btn_OnShakeSetClick: image shake_on", next[0]);
        Assert.Contains("Btn_OnShakeSetClick: image shake_off", next[1]);
        Assert.Contains("vibration=False", next[1]);
    }

    [Fact]
    public void Run_ShowsThePlayingWindowMovesOnAndTheBarNeverGoesBack()
    {
        // Pieces at 0.5 s, 1 s, and after dragging the pointer to the bottom edge. Ball and camera
        // must each advance about 5 units in that half second. The drag down pulls the ball back
        // to a smaller z, but the progress fill must not drop.
        string[] b = Fresh(Start + "wait 0.5\nshow\nwait 0.5\nshow\npress 540 960\nmove 540 0\nwait 0.3\nshow\n");
        Assert.Contains("PlayWindow/currentLevel: text \"1\"", b[0]);
        Assert.Contains("PlayWindow/beforeLevel: text \"2\"", b[0]);
        Assert.DoesNotContain("MainWindow", b[0]);
        Assert.Contains("kinematic=False collider=on trail=on", b[0]);
        Assert.Contains("playing=True", b[0]);
        Assert.InRange(BallZ(b[1]) - BallZ(b[0]), 4.9f, 5.1f);
        Assert.InRange(CameraZ(b[1]) - CameraZ(b[0]), 4.9f, 5.1f);
        Assert.True(Fill(b[0]) > 0 && Fill(b[1]) > Fill(b[0]));
        Assert.True(BallZ(b[2]) < BallZ(b[1]));
        Assert.True(Fill(b[2]) >= Fill(b[1]));
    }

    [Fact]
    public void Steering_PushesTheBallByThePointersMovementWithinItsBounds()
    {
        // Dragging 200 pixels left puts the ball near x -2, about 0.01 units per pixel. A further
        // 2000 pixels right would pass 4, so x stops at the bound 4. Dragging down stops at the
        // back limit, 3 × cos 30° ≈ 2.6 ahead of the camera in z.
        string[] b = Fresh(Start + "press 540 960\nmove 340 960\nwait 0.5\nshow\nmove 2340 960\nwait 0.5\nshow\nmove 2340 0\nwait 0.5\nshow\n");
        Assert.InRange(BallX(b[0]), -2.2f, -1.8f);
        Assert.Equal(4f, BallX(b[1]));
        // backLimit is 3 ahead of the camera along its 30 degree tilt.
        Assert.Equal(CameraZ(b[2]) + 2.6f, BallZ(b[2]), 1);
    }

    [Fact]
    public void Finish_StoresTheNextLevelAndNextLevelRebuildsTheStage()
    {
        string prefs = NewPrefs();
        // b[0] comes just after the finish, b[1] once the pass dialog appears 1.5 s later, and
        // b[2] after Next Level. The finish already saves level 2 to the file. Next Level resets
        // ball and camera and builds the level 2 stage, whose first marker sits at z 20 (a quarter
        // of 80) against level 1's 15.
        string[] b = Play(prefs, Start + "wait 6.2\nshow\nwait 1.5\nshow\nclick Btn_OnNextLevelClick\nwait 0.2\nshow\n");
        Assert.Contains("PassLevel", b[0]);
        Assert.Contains("state level=2 best=0 score=0 gems=0 playing=False", b[0]);
        Assert.Contains("particle=on", b[0]);
        Assert.DoesNotContain("PassDlg", b[0]);
        Assert.Contains("PassDlg/Btn_OnNextLevelClick", b[1]);
        Assert.Contains("Key_curLevel=2", File.ReadAllText(prefs));
        Assert.Contains("MainWindow/currentProgress: text \"2\"", b[2]);
        Assert.Contains("MainWindow/nextProgress: text \"3\"", b[2]);
        Assert.Contains("ball pos=(0.00, 0.50, 0.00)", b[2]);
        Assert.Contains("camera pos=(0.00, 6.00, -8.00)", b[2]);
        Assert.Contains("particle=off", b[2]);
        Assert.Contains("Te_1: textmesh \"25%\" z=20.00", b[2]);
        Assert.Contains("road=r_turns(Clone)", b[2]);
        Assert.DoesNotContain("PassDlg", b[2]);
    }

    [Fact]
    public void Crash_OnTheDangerTypeEndsTheRunAndTheOtherTypeDoesNothing()
    {
        // At 1.2 s the ball is still running. Steering 200 pixels left for 0.4 s hits the
        // danger-type obstacle, ending the run: the ball breaks into 11 pieces, the viewport
        // shakes and the splash dialog shows. The result dialog follows only about a second later.
        string[] b = Fresh(Start + "wait 1.2\nshow\npress 540 960\nmove 340 960\nwait 0.4\nshow\nwait 1\nshow\n");
        Assert.Contains("playing=True", b[0]);
        Assert.Contains("playing=False", b[1]);
        Assert.Contains("collider=off trail=off", b[1]);
        Assert.Contains("broken pieces=11 color=RGBA(0.900, 0.000, 0.200, 1.000)", b[1]);
        Assert.DoesNotContain("rect=(x:0.0000, y:0.0000", b[1]);
        Assert.Contains("SplashDlg:", b[1]);
        Assert.DoesNotContain("ResultDlg", b[1]);
        Assert.Contains("ResultDlg/Btn_OnRestartClick", b[2]);
    }

    [Fact]
    public void Result_BothButtonsReturnToMainAndPutEverythingBack()
    {
        // Two crashes, each left through a different result button, then a third start. b[0] and
        // b[1] must both look like a fresh menu, and b[2] must show the bar back near empty.
        string[] b = Fresh(Crash + "wait 1\nclick Btn_OnReturnMainClick\nshow\n" + Crash + "wait 1\nclick Btn_OnRestartClick\nshow\n" + Start + "show\n");
        for (int i = 0; i < 2; i++)
        {
            Assert.Contains("MainWindow/Btn_OnStartGameClick", b[i]);
            Assert.DoesNotContain("ResultDlg", b[i]);
            Assert.DoesNotContain("broken", b[i]);
            Assert.Contains("ball pos=(0.00, 0.50, 0.00)", b[i]);
            Assert.Contains("camera pos=(0.00, 6.00, -8.00)", b[i]);
        }
        Assert.True(Fill(b[2]) < 0.01f);
    }

    [Fact]
    public void DangerColour_SwitchesAtTheTriggerAndTheFenceTakesTheObstacleColour()
    {
        // b[0] checks the fence colour on the menu. At 1.8 s the danger type is still type2; by
        // 2.3 s a trigger has switched it to type1 and swapped the material. At 3.3 s the run is
        // still going with the ball past z 31.
        string[] b = Fresh("show\n" + Start + "wait 1.8\nshow\nwait 0.5\nshow\nwait 1\nshow\n");
        Assert.Matches(FenceTakesBarrier, b[0]);
        Assert.Contains("material=Body_skin_red", b[1]);
        Assert.Contains("danger=type2", b[1]);
        Assert.Contains("material=Barrier", b[2]);
        Assert.Contains("danger=type1", b[2]);
        Assert.Contains("playing=True", b[3]);
        Assert.True(BallZ(b[3]) > 31);
    }

    [Fact]
    public void TriggeredAction_TurnsOnceOrBackAndForth()
    {
        // Shows at 2.3, 3.3, 4.8 and 5.6 s. Level 1 turns once: the angle goes from zero to
        // nonzero, then back to zero and stays there. Level 2 keeps turning, so its last two
        // readings differ.
        string commands = Start + "wait 2.3\nshow\nwait 1\nshow\nwait 1.5\nshow\nwait 0.8\nshow\n";
        string[] once = Fresh(commands);
        Assert.Equal("turn angle=0.0", Turn(once[0]));
        Assert.NotEqual("turn angle=0.0", Turn(once[1]));
        Assert.Equal("turn angle=0.0", Turn(once[2]));
        Assert.Equal("turn angle=0.0", Turn(once[3]));
        string[] patrol = Fresh(commands, "--test-level 2");
        Assert.Equal("turn angle=0.0", Turn(patrol[0]));
        Assert.NotEqual("turn angle=0.0", Turn(patrol[2]));
        Assert.NotEqual(Turn(patrol[2]), Turn(patrol[3]));
    }

    [Fact]
    public void CameraShake_KeyGMovesTheViewportUntilItsTimeRunsOut()
    {
        // Key G starts a shake: the viewport is off its origin 0.05 s later and back to the full
        // unit rect by 0.55 s.
        string[] b = Fresh("key G\nwait 0.05\nshow\nwait 0.5\nshow\n");
        Assert.DoesNotContain("rect=(x:0.0000, y:0.0000", b[0]);
        Assert.Contains("rect=(x:0.0000, y:0.0000, width:1.00, height:1.00)", b[1]);
    }

    [Fact]
    public void ThemeKeys_StepBackWithWrappingReapplyAndPickAtRandom()
    {
        // Each S steps back one theme: three presses give three different roads and wrap to the
        // first. X reapplies the current theme, and W picks any of the three.
        string[] b = Fresh("show\nkey S\nshow\nkey S\nshow\nkey S\nshow\nkey X\nshow\nkey W\nshow\n");
        Assert.Equal(3, new[] { Road(b[0]), Road(b[1]), Road(b[2]) }.Distinct().Count());
        Assert.Equal(Road(b[0]), Road(b[3]));
        Assert.Equal(Road(b[3]), Road(b[4]));
        Assert.Contains(Themes, t => t[1].StartsWith(Road(b[5])));
        Assert.Matches(FenceTakesBarrier, b[1]);
    }

    [Fact]
    public void ProgressMarkers_StandAtAQuarterHalfAndThreeQuartersToTheFinish()
    {
        // Level 1's markers at z 15, 30 and 45 are quarter steps toward a finish at z 60.
        string show = Fresh("show\n")[0];
        Assert.Contains("Te_1: textmesh \"25%\" z=15.00", show);
        Assert.Contains("Te_2: textmesh \"50%\" z=30.00", show);
        Assert.Contains("Te_3: textmesh \"75%\" z=45.00", show);
        Assert.Contains("Leve: textmesh \"第 1 关\"", show);
    }

    [Fact]
    public void SkinShop_ListsWearsBuysUnlocksByVideoAndKeepsTheState()
    {
        string prefs = NewPrefs();
        // One prefs file for the whole script. The pieces are the shop list; skin 2 chosen; one
        // video watched for skin 3, so the count drops to X 1 and skin 2 stays worn; the second
        // video, which unlocks and wears skin 3, then skin 4 and the free-jewel button; and skin 5
        // chosen before leaving. The last run reads skin 5 back.
        string[] b = Play(prefs, "click Btn_OnSkinClick\nshow\nclick ClickSelect 2\nshow\nclick ClickSelect 3\nshow\n"
            + "click ClickSelect 3\nclick ClickSelect 4\nclick Btn_OnFreeJewelClick\nshow\nclick ClickSelect 5\nclick Btn_OnReturnClick\nshow\n");
        // The list must run red, blue, green, gold, with the selection mark on the line after red
        // and X 2 before gold; [^$] is a character class, so it also spans newlines.
        Assert.Matches("skin_red[^\n]*\n[^\n]*selectImage[^$]*skin_blue[^$]*skin_green[^$]*X 2[^$]*skin_gold", b[0]);
        Assert.Single(Regex.Matches(b[0], "selectImage"));
        Assert.Contains("skin=2", b[1]);
        Assert.Contains("material=Body_skin_blue", b[1]);
        Assert.Contains("vedioNum: text \"X 1\"", b[2]);
        Assert.Contains("skin=2", b[2]);
        Assert.Contains("免费钻石", b[3]);
        Assert.Contains("skin=3", b[3]);
        Assert.Contains("material=Body_skin_green", b[3]);
        Assert.Single(Regex.Matches(b[3], "vedioNum"));
        Assert.DoesNotContain("SkinDlg", b[4]);
        Assert.Contains("skin=5", b[4]);
        Assert.Contains("material=Body_skin_purple", Play(prefs, "show\n")[0]);
    }

    [Fact]
    public void BackKey_ShowsTheExitDialog()
    {
        // Escape stands for the device back key.
        string[] b = Fresh("show\nkey Escape\nshow\n");
        Assert.DoesNotContain("ExitGameDlg", b[0]);
        Assert.Contains("ExitGameDlg: image bg", b[1]);
    }

    [Fact]
    public void Splash_ShutHidesIt()
    {
        // A crash leaves the splash dialog up; clicking its Shut child removes it from the next
        // show.
        string[] b = Fresh(Crash + "show\nclick Shut\nshow\n");
        Assert.Contains("SplashDlg/Shut", b[0]);
        Assert.DoesNotContain("SplashDlg", b[1]);
    }
}
