using System;
using System.Collections.Generic;
using System.IO;
using Params;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public static class TestScene
{
    /// <summary>
    /// DestroyImmediate removes each root at once rather than at frame end, so the objects that
    /// follow are the only ones a later search can find.
    /// </summary>
    public static void ClearScene()
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            UnityEngine.Object.DestroyImmediate(root);
    }

    /// <summary>
    /// Swaps Console.Out while act runs and restores it in finally, even when act throws; only a
    /// normal return hands back what was written.
    /// </summary>
    public static string Log(System.Action act)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}

/// <summary>
/// The parts that other code or the editor calls, called here as they would be.
/// </summary>
public class Parts
{
    /// <summary>
    /// Splits each row on commas with no trimming, the shape the configs' resetData takes.
    /// </summary>
    static List<List<string>> Rows(params string[] rows)
    {
        List<List<string>> data = new List<List<string>>();
        foreach (string row in rows)
            data.Add(new List<string>(row.Split(',')));
        return data;
    }

    /// <summary>
    /// A null parent leaves the object at the scene root, as the spawner's end points need.
    /// </summary>
    static Transform Child(Transform parent, string name, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        return go.transform;
    }

    [Fact]
    public void ScoreAndGems_KeepTheBestAndResetAsEachStartSays()
    {
        // A new empty prefs file makes LoadingData start from nothing, so the level is 1.
        PlayerPrefs.FilePath = Path.GetTempFileName();
        SceneControl game = SceneControl.Instance;
        game.LoadingData(0);
        Assert.Equal(1, game.CurLevel);
        // isContinue false starts score and gems from zero, and true keeps them, so 5 plus 2 gives
        // 7. The best score is saved as soon as the score passes it. ReStartGame zeroes the score
        // and clears isContinue, but gems stay at 3 until the next start.
        game.isContinue = false;
        game.StartPlayerGame();
        game.AddScore(5);
        game.AddJewel(3);
        Assert.Equal(5, game.historyMaxScore);
        Assert.Equal("5", PlayerPrefs.GetString("Key_historyMaxScore"));
        game.isContinue = true;
        game.StartPlayerGame();
        game.AddScore(2);
        Assert.Equal(7, game.PlayScore);
        Assert.Equal(3, game.PlayCoin);
        Assert.Equal("7", PlayerPrefs.GetString("Key_historyMaxScore"));
        game.ReStartGame();
        Assert.Equal(0, game.PlayScore);
        Assert.Equal(3, game.PlayCoin);
        Assert.False(game.isContinue);
        game.StartPlayerGame();
        game.AddScore(1);
        Assert.Equal(0, game.PlayCoin);
        Assert.Equal(7, game.historyMaxScore);
    }

    [Fact]
    public void Tables_LookUpParsedRowsAndMakePrefabsByName()
    {
        SkinConfig skins = ScriptableObject.CreateInstance<SkinConfig>();
        // The duplicate id 2 shows that a skin lookup returns the later row, price 7, while
        // GetSkinNum counts all three rows.
        skins.resetData(Rows("1,0,a,ia,0,0", "2,0,b,ib,1,2", "2,7,b2,ib,1,3"));
        Assert.Equal(7, skins.GetSkinInfo(2).price);
        Assert.Equal(SkinType.vedio, skins.GetSkinInfo(2).skinType);
        Assert.True(skins.IsVedioType(2));
        Assert.False(skins.IsVedioType(1));
        Assert.Null(skins.GetSkinInfo(9));
        Assert.Equal(3, skins.GetSkinNum());
        StageConfig stages = ScriptableObject.CreateInstance<StageConfig>();
        // Stages differ: the later id 1 row wins (name b) and GetStageNum counts 2 of the 3 rows.
        // A non-numeric id makes resetData throw FormatException.
        stages.resetData(Rows("1,a,d,10,60", "1,b,d,10,70", "2,c,d,1.5,80"));
        Assert.Equal("b", stages.GetStageInfo(1).stageName);
        Assert.Equal(1.5f, stages.GetStageInfo(2).speed);
        Assert.Null(stages.GetStageInfo(5));
        Assert.Equal(2, stages.GetStageNum());
        Assert.Throws<FormatException>(() => stages.resetData(Rows("x,a,d,1,1")));

        TestScene.ClearScene();
        // GetRoadPrefab returns a new clone, not the prefab. ReturnRoadClipNum counts 1 of the 2
        // entries, skipping the null, and an unknown name logs a message and returns null instead
        // of throwing.
        GameObject prefab = new GameObject("r_a");
        roadListConfig roads = ScriptableObject.CreateInstance<roadListConfig>();
        roads.listRoadPrefab = new List<GameObject> { prefab, null };
        GameObject road = roads.GetRoadPrefab("r_a");
        Assert.Equal("r_a(Clone)", road.name);
        Assert.NotSame(prefab, road);
        Assert.Equal(1, roads.ReturnRoadClipNum());
        Assert.Contains("Cannot find Road Prefab with name r_x", TestScene.Log(delegate { Assert.Null(roads.GetRoadPrefab("r_x")); }));
        NodeTypeConfig nodes = ScriptableObject.CreateInstance<NodeTypeConfig>();
        nodes.listPrefab = new List<GameObject> { prefab };
        Assert.Equal("r_a(Clone)", nodes.GetPrefab("r_a").name);
        Assert.Contains("Cannot find Road Prefab with name n", TestScene.Log(delegate { Assert.Null(nodes.GetPrefab("n")); }));
    }

    [Fact]
    public void LevelTools_SerialiseStencilsReplaceComponentsAndSpawnInARow()
    {
        TestScene.ClearScene();
        GameObject root = new GameObject("stencil");
        StencilClicp stencil = root.AddComponent<StencilClicp>();
        // Layout: SafetyPos and ObstaclePos each hold groups whose children are nodes. The safety
        // group serialises to one entry named n2, the last node, with both nodes' local positions
        // in order.
        Transform safetyGroup = Child(Child(root.transform, "SafetyPos", Vector3.zero), "g1", Vector3.zero);
        Transform n1 = Child(safetyGroup, "n1", new Vector3(1, 0, 2));
        Child(n1, "deco", Vector3.zero).gameObject.AddComponent<Rigidbody>();
        Child(safetyGroup, "n2", new Vector3(3, 0, 4));
        Transform o1 = Child(Child(Child(root.transform, "ObstaclePos", Vector3.zero), "g2", Vector3.zero), "o1", new Vector3(5, 0, 6));
        List<NodeGroupInfo> safety = stencil.StartSerialization();
        List<NodeGroupInfo> obstacles = stencil.startSerializationObstacle();
        Assert.Equal("n2", safety[0].nodeName);
        Assert.Equal(new List<Vector3> { new Vector3(1, 0, 2), new Vector3(3, 0, 4) }, safety[0].listPos);
        Assert.Equal(new Vector3(5, 0, 6), obstacles[0].listPos[0]);
        // Each node gains a Rigidbody and Safetynode, or ObstacleCollision on the obstacle side,
        // while the Rigidbody on the deeper deco child is removed.
        stencil.ReplaceCompenent();
        Assert.NotNull(n1.GetComponent<Rigidbody>());
        Assert.NotNull(n1.GetComponent<Safetynode>());
        Assert.Null(n1.Find("deco").GetComponent<Rigidbody>());
        Assert.NotNull(o1.GetComponent<ObstacleCollision>());
        // An object with no SafetyPos child serialises to null.
        Assert.Null(new GameObject("empty").AddComponent<StencilClicp>().StartSerialization());

        GameObject set = new GameObject("set");
        // Both sets add the CompletNodeGroup offset (0,0,1) to the node's (1,0,0), giving (1,0,1).
        // ObstacleSet names the group after its object, and an object without CompletNodeGroup
        // gives null.
        Child(Child(set.transform, "CompletNodeGroup", new Vector3(0, 0, 1)), "node", new Vector3(1, 0, 0));
        Assert.Equal(new List<Vector3> { new Vector3(1, 0, 1) }, set.AddComponent<SafetySet>().StartSerializationPos().listPos);
        NodeGroupInfo obstacleSet = set.AddComponent<ObstacleSet>().StartSerializationPos();
        Assert.Equal("set", obstacleSet.nodeName);
        Assert.Equal(new List<Vector3> { new Vector3(1, 0, 1) }, obstacleSet.listPos);
        Assert.Null(root.AddComponent<SafetySet>().StartSerializationPos());

        // Five cubes from z 0 to 20 land at 0, 5, 10, 15 and 20, a step of 20/(5-1). The count
        // subtracts 1 because GetComponentsInChildren includes the spawner's own transform.
        EditorToolInObject spawner = new GameObject("spawner").AddComponent<EditorToolInObject>();
        spawner.startPos = Child(null, "from", Vector3.zero);
        spawner.endPos = Child(null, "to", new Vector3(0, 0, 20));
        spawner.num = 5;
        spawner.prefab = new GameObject("cube");
        spawner.StartSapwner();
        Assert.Equal(5, spawner.GetComponentsInChildren<Transform>(false).Length - 1);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal("cube", spawner.transform.GetChild(i).name);
            Assert.Equal(5f * i, spawner.transform.GetChild(i).position.z);
        }
    }

    [Fact]
    public void Stencil_UpdatedTwiceKeepsBothNewGroups()
    {
        // Updating the same name twice keeps a single entry holding the second lists for both
        // groups; GetDict reaches the same entry by name.
        List<NodeGroupInfo> first = new List<NodeGroupInfo>(), second = new List<NodeGroupInfo>();
        ConfigStencil config = ScriptableObject.CreateInstance<ConfigStencil>();
        config.UpdateStencilInfo("s", first, first);
        Assert.Same(first, config.GetStencilClicpInfo("s").obstacleNodeGroup);
        config.UpdateStencilInfo("s", second, second);
        Assert.Single(config.listStencilInfos);
        Assert.Same(second, config.GetStencilClicpInfo("s").safetyNodeGroup);
        Assert.Same(second, config.GetDict()["s"].obstacleNodeGroup);
        Assert.Null(config.GetStencilClicpInfo("x"));
    }

    [Fact]
    public void Drag_FollowsThePointerAtItsDepthWhileTheButtonIsHeld()
    {
        TestScene.ClearScene();
        // The camera is a default object at the origin, so the box at z 10 projects to the screen
        // centre, where the press lands. Focal = 960/tan 30° ≈ 1662.8, so the 200 and 100 pixel
        // move puts the box near x 1.203, y 0.601 at depth 10. After release, later frames leave
        // it in place.
        Screen.SetResolution(1080, 1920, true);
        Camera cam = new GameObject("camera").AddComponent<Camera>();
        GameObject box = new GameObject("box");
        box.transform.position = new Vector3(0, 0, 10);
        box.AddComponent<SphereCollider>();
        box.AddComponent<Drag>();
        Input.SetMouse(new Vector3(540, 960, 0), true);
        EngineLoop.RunFrame(0.02f);
        Input.SetMouse(new Vector3(740, 1060, 0), true);
        EngineLoop.RunFrame(0.02f);
        Vector3 expected = cam.ScreenToWorldPoint(new Vector3(740, 1060, 10));
        Assert.Equal(expected.x, box.transform.position.x, 3);
        Assert.Equal(expected.y, box.transform.position.y, 3);
        Assert.Equal(10f, box.transform.position.z, 3);
        Input.SetMouse(new Vector3(100, 100, 0), false);
        EngineLoop.RunFrame(0.02f);
        EngineLoop.RunFrame(0.02f);
        Assert.Equal(expected.x, box.transform.position.x, 3);
    }

    [Fact]
    public void WindowMount_MakesAMissingWindowAndShowsOnlyOne()
    {
        TestScene.ClearScene();
        // The prefab's parent is inactive, so the template itself is not active in the scene.
        // Asking for Main with nothing mounted clones the resource under prefab/UI/ plus the name,
        // parents the clone to the mount at the mount's position, and shows only that window.
        // Mounting another window under a taken id only logs a message and leaves that window
        // unparented.
        GameObject mount = new GameObject("mount");
        mount.transform.position = new Vector3(5, 0, 0);
        mount.AddComponent<UIWindowMount>();
        GameObject prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        GameObject prefab = Child(prefabs.transform, "MainWindow", Vector3.zero).gameObject;
        prefab.AddComponent<NewUIWindow>().window = UIWindowID.Main;
        Resources.Register("prefab/UI/MainWindow", prefab);
        NewUIWindow play = new GameObject("play").AddComponent<NewUIWindow>();
        play.window = UIWindowID.Playing;
        UIWindowMount.Mount(UIWindowID.Playing, play);
        UIWindowMount.ChangeWindows(UIWindowID.Main, "MainWindow");
        Transform made = mount.transform.Find("MainWindow(Clone)");
        Assert.Equal(new Vector3(5, 0, 0), made.position);
        Assert.True(made.gameObject.activeInHierarchy);
        Assert.False(play.gameObject.activeSelf);
        UIWindowMount.ChangeWindows(UIWindowID.Playing, "play");
        Assert.True(play.gameObject.activeSelf);
        Assert.False(made.gameObject.activeSelf);
        NewUIWindow other = new GameObject("other").AddComponent<NewUIWindow>();
        Assert.Contains("Mainis mount", TestScene.Log(delegate { UIWindowMount.Mount(UIWindowID.Main, other); }));
        Assert.Null(other.transform.parent);
    }

    [Fact]
    public void Events_RunEveryHandlerOfAnIdUntilRemoved()
    {
        // Handlers sharing an id all run. Removing one leaves the rest, Execute on an id with no
        // handlers does nothing, and registering then removing a handler leaves the id empty.
        EventDictionary<int> events = EventDictionary<int>.Create();
        int a = 0, b = 0;
        System.Action addA = delegate { a++; };
        events.RegistEvent(1, addA);
        events.RegistEvent(1, delegate { b++; });
        events.Execute(1);
        events.RemoveEvent(1, addA);
        events.Execute(1);
        events.Execute(2);
        Assert.Equal(1, a);
        Assert.Equal(2, b);
        events.RegistEvent(3, addA);
        events.RemoveEvent(3, addA);
        events.Execute(3);
        Assert.Equal(1, a);
    }

    [Fact]
    public void Params_EachWrapperGivesItsValueAndTheOtherGettersThrow()
    {
        Sprite sprite = new Sprite();
        System.Action act = delegate { };
        object box = new object();
        // Factory.Create picks a wrapper by argument type. Each wrapper returns its value through
        // the matching getter and throws NotImplementedException from the others, as the int
        // wrapper shows.
        Assert.Equal(5, Factory.Create(5).GetInt());
        Assert.True(Factory.Create(true).GetBool());
        Assert.Equal("s", Factory.Create("s").GetString());
        Assert.Equal(Vector3.one, Factory.Create(Vector3.one).GetVector3());
        Assert.Same(box, Factory.Create(box).Getobject());
        Assert.Same(act, Factory.Create(act).GetDel());
        Assert.Same(sprite, Factory.Create(sprite).GetSprite());
        Params.Params p = Factory.Create(5);
        Assert.Throws<NotImplementedException>(() => p.GetString());
        Assert.Throws<NotImplementedException>(() => p.GetSprite());
    }
}
