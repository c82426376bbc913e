/*
 * Builds, in code, the objects of the game's scene and fills the fields their scripts read, then
 * wakes them. Every root is made inactive by Make, so Build, BuildRoads, BuildBallAndCamera and
 * BuildUI can add components and set fields before any Awake runs. Only at the end are the roots
 * other than SceneStart and Prefabs activated. Prefabs holds templates that scripts receive by
 * reference: the road clips, the broken ball, the skin item and the pass particle. SceneStart
 * holds the camera, ball, road manager and canvas and is handed to Launch while still inactive.
 * The rows of the tables in the Data folder decide how many skins and road clips there are.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds in code the objects that the game's scene would hold, with the components and fields that
/// the scripts read. Missing art is a blank placeholder: a named sprite, a named material.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Kept static so that Program.Show can print their colours; each is the same Material object
    /// that the scene's components were given.
    /// </summary>
    public static Material road, barrier, backgroundStart, backgroundEnd;

    /// <summary>
    /// testMode and testLevel go to Launch unchanged, as isOpen and index; Program sets them from
    /// --test-level.
    /// </summary>
    public static void Build(bool testMode, int testLevel)
    {
        Screen.SetResolution(1080, 1920, true);
        // The tables are looked for in a Data folder beside the program's base directory, not in
        // the working directory.
        string data = Path.Combine(AppContext.BaseDirectory, "Data");
        Transform prefabs = Make("Prefabs", null, Vector3.zero).transform;

        Launch launch = Make("Launch", null, Vector3.zero).AddComponent<Launch>();
        launch.isOpen = testMode;
        launch.index = testLevel;
        launch.LevetSelect = 2;
        // The skin rows are read once and used three times: by SkinConfig, for the skin sprites
        // below and for the ball's materials in BuildBallAndCamera, so index i of each list stands
        // for row i of the table. Column 2, the third, names the sprite and both materials. A row
        // with fewer than three columns throws ArgumentOutOfRangeException.
        List<List<string>> skins = ReadTable(Path.Combine(data, "skins.csv"));
        launch._skinConfig = ScriptableObject.CreateInstance<SkinConfig>();
        launch._skinConfig.resetData(skins);
        launch._skinImageConfig = ScriptableObject.CreateInstance<SkinImageConfig>();
        launch._skinImageConfig.listSkinImage = new List<Sprite>();
        foreach (List<string> row in skins)
            launch._skinImageConfig.listSkinImage.Add(Blank(row[2]));

        Make("VibrationMgr", null, Vector3.zero).AddComponent<VibrationMgr>();
        GameObject colorGo = Make("SceneColorMgr", null, Vector3.zero);
        SceneColorMgr colors = colorGo.AddComponent<SceneColorMgr>();
        // The chained assignment gives the component and the static field one Material object, so
        // a colour set through either is the one Program.Show prints.
        colors.roadmaterial = road = Mat("Road", Color.white);
        colors.barrier = barrier = Mat("Barrier", Color.white);
        // Three themes; Theme takes the start, end, road and barrier colours in that order.
        colors.scenecolor = new List<SceneColor> {
            Theme(new Color(0.2f, 0.4f, 0.8f), new Color(0.6f, 0.8f, 1f), new Color(0.9f, 0.9f, 0.9f), new Color(1f, 0.3f, 0.3f)),
            Theme(new Color(0.8f, 0.4f, 0.2f), new Color(1f, 0.8f, 0.6f), new Color(0.3f, 0.3f, 0.3f), new Color(0.2f, 0.8f, 0.2f)),
            Theme(new Color(0.3f, 0.1f, 0.5f), new Color(0.7f, 0.5f, 0.9f), new Color(0.6f, 0.6f, 0.2f), new Color(0.1f, 0.5f, 1f))
        };
        // ColorFade sits on the same object as SceneColorMgr. Its materials start white.
        // SwitchBackgroundColor fades from the colours shown at the time it is called, so the
        // first fade begins from white.
        ColorFade fade = colorGo.AddComponent<ColorFade>();
        fade.startMaterial = backgroundStart = Mat("BackgroundStart", Color.white);
        fade.endMaterial = backgroundEnd = Mat("BackgroundEnd", Color.white);
        UIMgr ui = Make("UIMgr", null, Vector3.zero).AddComponent<UIMgr>();

        // SceneStart must exist before the builders run, since each hangs its objects under it; it
        // stays inactive and is given to Launch.
        GameObject scene = Make("SceneStart", null, Vector3.zero);
        launch.sceneStart = scene;
        BuildRoads(scene.transform, prefabs, Path.Combine(data, "stages.csv"));
        BuildBallAndCamera(scene.transform, prefabs, skins);
        BuildUI(scene.transform, prefabs, ui);

        // This runs only after every field is set, because activation is what sends Awake and
        // OnEnable. Launch, VibrationMgr, SceneColorMgr and UIMgr wake here in the order the scene
        // lists its roots. SceneStart and Prefabs stay asleep, so their objects are also missing
        // from Program's listing until something activates them.
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
        {
            if (root != scene && root != prefabs.gameObject)
                root.SetActive(true);
        }
    }

    /// <summary>
    /// Makes one road template under Prefabs for each stage row and lists them in roadListConfig in
    /// row order, so listRoadPrefab[i] matches row i. Every template has the same layout along z: a
    /// type1 obstacle at 10, type2 obstacles at 15 and 30, a danger-type trigger at 20, a rotate
    /// trigger at 25, a turning pair at 40 and the finish at the stage's length.
    /// </summary>
    static void BuildRoads(Transform scene, Transform prefabs, string stageTable)
    {
        RoadMgr roadMgr = Make("RoadMgr", scene, Vector3.zero).AddComponent<RoadMgr>();
        roadMgr.stageConfig = ScriptableObject.CreateInstance<StageConfig>();
        List<List<string>> rows = ReadTable(stageTable);
        // The same rows go whole to StageConfig and, one at a time, to StageInfo.Parse below.
        roadMgr.stageConfig.resetData(rows);
        roadMgr.roadListConfig = ScriptableObject.CreateInstance<roadListConfig>();
        roadMgr.roadListConfig.listRoadPrefab = new List<GameObject>();
        foreach (List<string> row in rows)
        {
            StageInfo stage = StageInfo.Parse(row);
            GameObject r = Make("r_" + stage.stageName, prefabs, Vector3.zero);
            r.AddComponent<RoadClip>();
            // The finish trigger lies at z equal to the stage's length, so a stage of length 60
            // ends at (0, 0, 60).
            Make("FinishTrigger", r.transform, new Vector3(0, 0, stage.length)).AddComponent<FinishTrigger>();
            Obstacle(r.transform, ObstacleType.type1, new Vector3(0, 0.5f, 10));
            Obstacle(r.transform, ObstacleType.type2, new Vector3(-2, 0.5f, 15));
            Obstacle(r.transform, ObstacleType.type2, new Vector3(0, 0.5f, 30));
            // The danger-type trigger switches to type1. Its MeshRenderer gets five
            // half-transparent grey fence materials, and Program.Show prints entries 2 and 4.
            GameObject fenceGo = Make("ChangeDangerTypeTrigger", r.transform, new Vector3(0, 0, 20));
            ChangeDangerTypeTrigger change = fenceGo.AddComponent<ChangeDangerTypeTrigger>();
            change.type = ObstacleType.type1;
            change.Obstacle_material = barrier;
            change.meshrenderer = fenceGo.AddComponent<MeshRenderer>();
            change.meshrenderer.materials = new Material[5];
            for (int i = 0; i < 5; i++)
                change.meshrenderer.materials[i] = Mat("Fence" + i, new Color(0.5f, 0.5f, 0.5f, 0.5f));
            // Turning holds two type2 obstacles 3 units either side of the lane, so rotating this
            // parent swings both; Program.Show reports its angle about y.
            GameObject turning = Make("Turning", r.transform, new Vector3(0, 0.5f, 40));
            Obstacle(turning.transform, ObstacleType.type2, new Vector3(3, 0, 0));
            Obstacle(turning.transform, ObstacleType.type2, new Vector3(-3, 0, 0));
            GameObject trigger = Make("TiggerAction", r.transform, new Vector3(0, 0, 25));
            RotateAction rotate = trigger.AddComponent<RotateAction>();
            rotate.mode = turning;
            rotate.rotateSpeed = 3;
            // Only the stage whose id is 2 gets patrol; every other stage gets once.
            rotate.rotateType = stage.stageId == 2 ? MoveType.patrol : MoveType.once;
            // TiggerAction receives the RotateAction as the action it runs.
            trigger.AddComponent<TiggerAction>().action = rotate;
            roadMgr.roadListConfig.listRoadPrefab.Add(r);
        }
    }

    /// <summary>
    /// Names the obstacle after the enum member, as in Obstacle_type2. It gets a sphere collider,
    /// the only collider shape the engine loop tests, and a kinematic body.
    /// </summary>
    static void Obstacle(Transform parent, ObstacleType type, Vector3 pos)
    {
        GameObject go = Make("Obstacle_" + type, parent, pos);
        go.AddComponent<SphereCollider>();
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<ObstacleCollision>()._obstacleType = type;
    }

    /// <summary>
    /// The camera starts at (0, 6, -8), tilted 30 degrees down, behind the ball at (0, 0.5, 0).
    /// CameraStart and BallStart are separate objects under SceneStart that keep those starting
    /// positions after the camera and ball move.
    /// </summary>
    static void BuildBallAndCamera(Transform scene, Transform prefabs, List<List<string>> skins)
    {
        GameObject cameraGo = Make("Camera", scene, new Vector3(0, 6, -8));
        cameraGo.transform.localRotation = Quaternion.Euler(new Vector3(30, 0, 0));
        Camera cam = cameraGo.AddComponent<Camera>();
        cameraGo.AddComponent<CameraBehavior>().camera = cam;
        CameraFollow follow = cameraGo.AddComponent<CameraFollow>();
        // rigidbodyCamera, like rigidbodyBall below, is private, so SetField writes it by
        // reflection; the name must match the field exactly.
        SetField(follow, "rigidbodyCamera", cameraGo.AddComponent<Rigidbody>());
        follow.startTrans = Make("CameraStart", scene, cameraGo.transform.localPosition).transform;
        follow.AutoMovementSpeed = 10;
        follow.particle = Make("PassParticle", prefabs, Vector3.zero);
        // ParticlePos is a child of the camera, 2 below and 6 ahead, so it travels with the
        // camera; the PassParticle template itself stays under Prefabs.
        follow.particleTrs = Make("ParticlePos", cameraGo.transform, new Vector3(0, -2, 6)).transform;

        GameObject ballGo = Make("Ball", scene, new Vector3(0, 0.5f, 0));
        ballGo.layer = Layer.Player;
        Rigidbody body = ballGo.AddComponent<Rigidbody>();
        // The ball's body starts kinematic, with mass 2000 and drag 20.
        body.isKinematic = true;
        body.mass = 2000;
        body.drag = 20;
        SkinSys skinSys = ballGo.AddComponent<SkinSys>();
        CPlayer player = ballGo.AddComponent<CPlayer>();
        SetField(player, "rigidbodyBall", body);
        player.sphereCollider = ballGo.AddComponent<SphereCollider>();
        player.AutoMovementSpeed = 10;
        player.startTrans = Make("BallStart", scene, ballGo.transform.localPosition).transform;
        // BackLimit is a child of the camera, 3 units ahead of it, so it moves with the camera
        // rather than with the ball.
        player.backLimit = Make("BackLimit", cameraGo.transform, new Vector3(0, 0, 3)).transform;
        player.gamesphere = Make("Sphere", ballGo.transform, Vector3.zero);
        skinSys.playerBody = player.gamesphere.AddComponent<MeshRenderer>();
        player.sphereTrail = Make("Trail", ballGo.transform, Vector3.zero);
        // The trail starts hidden, and Program.Show reports it as off until something activates
        // it.
        player.sphereTrail.SetActive(false);
        skinSys.trail = player.sphereTrail.AddComponent<TrailRenderer>();
        player.sphereGranule = Make("Granule", ballGo.transform, Vector3.zero);
        player.ObstacleMaterial = barrier;
        // One SkinComponent per skin row, in row order. The green of the body colour rises by 0.25
        // per index: row 0 gives (0.9, 0, 0.2), row 2 gives (0.9, 0.5, 0.2) and row 4 reaches
        // (0.9, 1, 0.2).
        for (int i = 0; i < skins.Count; i++)
            skinSys.listSkinComponent.Add(new SkinComponent { bodyMaterial = Mat("Body_" + skins[i][2], new Color(0.9f, 0.25f * i, 0.2f)), trailMaterial = Mat("Trail_" + skins[i][2], Color.white) });
        GameObject broken = Make("BrokenBall", prefabs, Vector3.zero);
        Schismatic schismatic = broken.AddComponent<Schismatic>();
        schismatic.ballsChunk = new List<MeshRenderer>();
        schismatic.rigdbodygame = new List<Rigidbody>();
        Material piece = Mat("Piece", Color.white);
        // Eleven pieces, 0.1 apart along x, all given the same Piece material and a Rigidbody
        // each.
        for (int i = 0; i < 11; i++)
        {
            GameObject p = Make("Piece" + i, broken.transform, new Vector3(0.1f * i, 0, 0));
            p.AddComponent<MeshRenderer>().material = piece;
            p.AddComponent<Rigidbody>();
        }
        // The ball gets the broken-ball template from Prefabs, not an object in the live scene.
        player.Spherepreinstall = broken;

        // Four progress markers, inactive and at x = 3 beside the manager. Te_1 to Te_3 carry 25%,
        // 50% and 75%, and Leve starts empty.
        RateOfProgressMgr progress = Make("RateOfProgressMgr", scene, Vector3.zero).AddComponent<RateOfProgressMgr>();
        progress.Te_1 = Marker(progress.transform, "Te_1", "25%");
        progress.Te_2 = Marker(progress.transform, "Te_2", "50%");
        progress.Te_3 = Marker(progress.transform, "Te_3", "75%");
        progress.Leve = Marker(progress.transform, "Leve", "");
    }

    /// <summary>
    /// Each marker starts inactive, so Program.Show lists it only once something activates it.
    /// </summary>
    static TextMesh Marker(Transform parent, string name, string text)
    {
        GameObject go = Make(name, parent, new Vector3(3, 0, 0));
        go.SetActive(false);
        TextMesh mesh = go.AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>
    /// Builds the canvas with two windows, six dialogs and two tips, each wired to its script. Each
    /// button is named after the method its onClick calls, so Program's "click
    /// Btn_OnStartGameClick" runs MainWindow.Btn_OnStartGameClick. The windows, dialogs and tips go
    /// into UIMgr's arrays in the order of the members of UIWindowID, UIDlgId and UITipId.
    /// </summary>
    static void BuildUI(Transform scene, Transform prefabs, UIMgr ui)
    {
        Transform canvas = Make("Canvas", scene, Vector3.zero).transform;
        GameObject mainGo = Window(canvas, "MainWindow", UIWindowID.Main);
        MainWindow main = mainGo.AddComponent<MainWindow>();
        main.currentProgress = UIText(mainGo.transform, "currentProgress");
        main.nextProgress = UIText(mainGo.transform, "nextProgress");
        main.shake_on = Blank("shake_on");
        main.shake_off = Blank("shake_off");
        UIButton(mainGo.transform, "Btn_OnStartGameClick", main.Btn_OnStartGameClick);
        UIButton(mainGo.transform, "Btn_OnSkinClick", main.Btn_OnSkinClick);
        main.shake_butt = UIButton(mainGo.transform, "Btn_OnShakeSetClick", main.Btn_OnShakeSetClick);

        GameObject playGo = Window(canvas, "PlayWindow", UIWindowID.Playing);
        playGo.AddComponent<PlayWindow>();
        LevelProgress level = playGo.AddComponent<LevelProgress>();
        level.currentLevel = UIText(playGo.transform, "currentLevel");
        level.beforeLevel = UIText(playGo.transform, "beforeLevel");
        level.progress = Make("progress", playGo.transform, Vector3.zero).AddComponent<Image>();
        // The bar starts empty, which Show prints as fill=0.00.
        level.progress.fillAmount = 0;
        ui.uiWindows = new NewUIWindow[] { mainGo.GetComponent<NewUIWindow>(), playGo.GetComponent<NewUIWindow>() };

        List<NewUIDlg> dlgs = new List<NewUIDlg>();
        dlgs.Add(Dialog<ExitGameDlg>(canvas, UIDlgId.ExitGame).GetComponent<NewUIDlg>());
        SkinDlg skin = Dialog<SkinDlg>(canvas, UIDlgId.SkinDlag);
        UIButton(skin.transform, "Btn_OnReturnClick", skin.Btn_OnReturnClick);
        UIButton(skin.transform, "Btn_OnFreeJewelClick", skin.Btn_OnFreeJewelClick);
        SkinGroup group = Make("SkinGroup", skin.transform, Vector3.zero).AddComponent<SkinGroup>();
        group.skinItems = new List<SkinItem>();
        group.skingame = SkinItemPrefab(prefabs);
        dlgs.Add(skin.GetComponent<NewUIDlg>());
        SplashDlg splash = Dialog<SplashDlg>(canvas, UIDlgId.SplashDlg);
        UIButton(splash.transform, "Shut", splash.Shut);
        dlgs.Add(splash.GetComponent<NewUIDlg>());
        ResultDlg result = Dialog<ResultDlg>(canvas, UIDlgId.ResultDlg);
        UIButton(result.transform, "Btn_OnRestartClick", result.Btn_OnRestartClick);
        UIButton(result.transform, "Btn_OnReturnMainClick", result.Btn_OnReturnMainClick);
        dlgs.Add(result.GetComponent<NewUIDlg>());
        PassDlg pass = Dialog<PassDlg>(canvas, UIDlgId.PassDlg);
        UIButton(pass.transform, "Btn_OnNextLevelClick", pass.Btn_OnNextLevelClick);
        dlgs.Add(pass.GetComponent<NewUIDlg>());
        ReviveDlg revive = Dialog<ReviveDlg>(canvas, UIDlgId.ReviveDlg);
        UIButton(revive.transform, "Btn_OnReviveClick", revive.Btn_OnReviveClick);
        UIButton(revive.transform, "Btn_OnThinksClick", revive.Btn_OnThinksClick);
        dlgs.Add(revive.GetComponent<NewUIDlg>());
        ui.uiDlgs = dlgs.ToArray();

        MessageTip message = Tip<MessageTip>(canvas, UITipId.MessageTip);
        message._jewelText = UIText(message.transform, "_jewelText");
        // MessageTip and TipPanel each have a button named HandleOnClick. When both are active,
        // "click HandleOnClick 2" reaches the second one in hierarchy order.
        UIButton(message.transform, "HandleOnClick", message.HandleOnClick);
        TipPanel panel = Tip<TipPanel>(canvas, UITipId.TipPanel);
        panel.skinSprite = Make("skinSprite", panel.transform, Vector3.zero).AddComponent<Image>();
        UIButton(panel.transform, "HandleOnClick", panel.HandleOnClick);
        ui.uiTips = new NewUITip[] { message.GetComponent<NewUITip>(), panel.GetComponent<NewUITip>() };
    }

    /// <summary>
    /// The skin item template's root carries the ClickSelect button, and its selection image and
    /// video part start hidden.
    /// </summary>
    static GameObject SkinItemPrefab(Transform prefabs)
    {
        GameObject go = Make("SkinItem", prefabs, Vector3.zero);
        SkinItem item = go.AddComponent<SkinItem>();
        item.skinIcon = Make("skinIcon", go.transform, Vector3.zero).AddComponent<Image>();
        item.selectImage = Make("selectImage", go.transform, Vector3.zero);
        item.selectImage.AddComponent<Image>().sprite = Blank("select");
        item.selectImage.SetActive(false);
        item.vedioGo = Make("vedioGo", go.transform, Vector3.zero);
        item.vedioGo.SetActive(false);
        item.vedioNum = UIText(item.vedioGo.transform, "vedioNum");
        UIButton(go.transform, "ClickSelect", item.ClickSelect);
        return go;
    }

    /// <summary>
    /// A window, dialog or tip: named after its script class, with a blank background.
    /// </summary>
    static GameObject Panel(Transform canvas, string name, bool active)
    {
        GameObject go = Make(name, canvas, Vector3.zero);
        // Of everything built through Panel, only the Main window starts active (see Window);
        // every dialog and tip starts hidden.
        go.SetActive(active);
        go.AddComponent<Image>().sprite = Blank("bg");
        return go;
    }

    static GameObject Window(Transform canvas, string name, UIWindowID id)
    {
        GameObject go = Panel(canvas, name, id == UIWindowID.Main);
        go.AddComponent<NewUIWindow>().window = id;
        return go;
    }

    static T Dialog<T>(Transform canvas, UIDlgId id) where T : Component
    {
        // The object takes the script class's name, so a SkinDlg dialog is the object named
        // SkinDlg.
        GameObject go = Panel(canvas, typeof(T).Name, false);
        go.AddComponent<NewUIDlg>().dlg = id;
        return go.AddComponent<T>();
    }

    static T Tip<T>(Transform canvas, UITipId id) where T : Component
    {
        GameObject go = Panel(canvas, typeof(T).Name, false);
        go.AddComponent<NewUITip>().tip = id;
        return go.AddComponent<T>();
    }

    static Text UIText(Transform parent, string name)
    {
        return Make(name, parent, Vector3.zero).AddComponent<Text>();
    }

    static Button UIButton(Transform parent, string name, UnityAction call)
    {
        GameObject go = Make(name, parent, Vector3.zero);
        // The sprite takes the button's name, so Show prints lines such as "image
        // Btn_OnReturnClick ... button".
        go.AddComponent<Image>().sprite = Blank(name);
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(call);
        return button;
    }

    /// <summary>
    /// A root starts inactive, so that what is built under it wakes only when it is activated, as
    /// a loaded scene does.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        // Only a root is deactivated. A child keeps its own active flag and sleeps only through
        // its root, which is why hidden children call SetActive(false) themselves.
        if (parent == null)
            go.SetActive(false);
        else
            go.transform.SetParent(parent);
        // The position is set after parenting, so it is relative to the parent; for a root it is
        // the world position.
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Sets a private [SerializeField] field by name, as Unity's scene loader does.
    /// </summary>
    static void SetField(object target, string field, object value)
    {
        // With these flags GetField finds only non-public instance fields visible on the target's
        // own type. A public field, a private field of a base class or a misspelt name gives null,
        // and SetValue then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static Sprite Blank(string name)
    {
        Sprite sprite = new Sprite();
        // Named so that Program.Show can tell placeholders apart.
        sprite.name = name;
        return sprite;
    }

    static Material Mat(string name, Color color)
    {
        Material mat = new Material();
        mat.name = name;
        mat.color = color;
        return mat;
    }

    static SceneColor Theme(Color start, Color end, Color roadColor, Color barrierColor)
    {
        return new SceneColor { StartColor = start, EndColor = end, RoadColor = roadColor, barrierColor = barrierColor };
    }

    /// <summary>
    /// A table's rows after its header line, as the editor's table import hands them to resetData.
    /// </summary>
    static List<List<string>> ReadTable(string path)
    {
        List<List<string>> rows = new List<List<string>>();
        string[] lines = File.ReadAllLines(path);
        for (int i = 1; i < lines.Length; i++)
        {
            // Whitespace-only lines are dropped. Every comma splits, with no quoting, and the
            // spaces around fields are kept: "3, red ,x" gives "3", " red " and "x". A header-only
            // file gives an empty list, and a missing file throws FileNotFoundException.
            if (lines[i].Trim().Length > 0)
                rows.Add(new List<string>(lines[i].Split(',')));
        }
        return rows;
    }
}
