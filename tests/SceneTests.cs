/*
 * Tests tip and dialog UI in a scene that the fixture builds once for this test class and shares
 * between its tests, so whatever one test leaves open the next can see. The fixture clears any old
 * scene, stores player preferences in a temp file, builds the scene and runs a wait before any
 * test starts. Tests open UI through UIMgr, click through Program.Run and check the text listing
 * that Program.Show returns.
 */
using System;
using System.IO;
using Params;
using UnityEngine;
using Xunit;

/// <summary>
/// The example's scene, built in this process for the calls that nothing in the game makes.
/// </summary>
public class SceneFixture : IDisposable
{
    public SceneFixture()
    {
        TestScene.ClearScene();
        // Each fixture gets a new temp file for saved preferences.
        PlayerPrefs.FilePath = Path.GetTempFileName();
        GameScene.Build(false, 0);
        Program.Run("wait 0.5");
    }

    public void Dispose()
    {
        TestScene.ClearScene();
    }
}

public class SceneTests : IClassFixture<SceneFixture>
{
    [Fact]
    public void Tips_ShowTheirParamsAndCloseOnTap()
    {
        UIMgr.Instance.ShowTip(UITipId.MessageTip, Factory.Create(5));
        // The listing gives each object's path and its shown text, so the passed 5 must appear in
        // the jewel text.
        Assert.Contains("MessageTip/_jewelText: text \"获得5钻石！\"", Program.Show());
        Program.Run("click HandleOnClick");
        Assert.DoesNotContain("MessageTip", Program.Show());
        Sprite sprite = new Sprite();
        sprite.name = "skin_gold";
        UIMgr.Instance.ShowTip(UITipId.TipPanel, Factory.Create(sprite));
        Assert.Contains("TipPanel/skinSprite: image skin_gold", Program.Show());
        Program.Run("click HandleOnClick");
        Assert.DoesNotContain("TipPanel", Program.Show());
    }

    [Fact]
    public void Revive_LogsAndSkippingShowsTheResult()
    {
        UIMgr.Instance.ShowDlg(UIDlgId.ReviveDlg);
        // Only output logged during the click is captured, and it must contain 复活.
        Assert.Contains("复活", TestScene.Log(delegate { Program.Run("click Btn_OnReviveClick"); }));
        // The revive dialog is still open afterwards, with its skip button listed.
        Assert.Contains("ReviveDlg/Btn_OnThinksClick", Program.Show());
        // Skipping must close the revive dialog and open the result dialog.
        Program.Run("click Btn_OnThinksClick");
        string show = Program.Show();
        Assert.Contains("ResultDlg:", show);
        Assert.DoesNotContain("ReviveDlg", show);
    }
}
