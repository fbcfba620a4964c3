/*
 * Drives the menu scenes: paging in ChooseLevel and Help, leaving by Escape or the back button,
 * the button tweens and messages in StartSurface, and the GameData calls. Drag presses at 480,320,
 * moves by dx, may hold for a second, then releases and waits 1.3 seconds, so each call ends on a
 * resting page. In these tests a page is 3.5 units along x, and the current page's dot has sprite
 * 6 while the others have 8.
 */
using UnityEngine;
using Xunit;

public partial class JobTests {
    static float PagesX() { return Scene.Find("pagesParent").transform.position.x; }
    static int Dot(int i) { return Get<tk2dSprite>("dots" + i).spriteId; }
    /// <summary>A drag of dx pixels; a slow one is held for a second before it lets go.</summary>
    static void Drag(int dx, bool slow) {
        Run("mouse down 480 320", "mouse move " + (480 + dx) + " 320");
        // Holding still makes the drag slow, which snaps by distance: a slow -100 falls back to
        // its page and a slow -250 moves on, while a drag released at once moves a page even at 60
        // pixels.
        if (slow) Run("wait 1");
        Run("mouse up " + (480 + dx) + " 320", "wait 1.3");
    }

    /// <summary>Escape, and then the back button, each load StartSurface.</summary>
    static void LeavesForStartSurface(string scene) {
        Run("key Escape");
        Assert.Equal("StartSurface", Application.loadedLevelName);
        // The scene is loaded again first, because Escape has already left it.
        Run("scene " + scene, "wait 0.02", "press b_Goback", "release b_Goback");
        Assert.Equal("StartSurface", Application.loadedLevelName);
    }

    [Fact]
    public void ChooseLevelPagesWithFlicksAndLeaves() {
        GameData.isOnBgm = false;
        GameData.bgmValue = 0.3f;
        Run("scene ChooseLevel", "wait 0.02");
        // With music off the camera's audio is muted yet keeps bgmValue 0.3 as its volume.
        Assert.True(Camera.main.audio.mute);
        Assert.Equal(0.3f, Camera.main.audio.volume);
        Assert.Same(Resources.Load("Prefab/Loading"), GameData.loadingPlayerPrefs);
        Assert.Equal(0, PagesX());
        Assert.Equal(8, Dot(1));
        Run("mouse down 480 320", "mouse move 420 320");
        // While held, the pages follow the pointer at 0.01 units per pixel, so 60 pixels left
        // gives -0.6.
        Assert.Equal(-0.6f, PagesX(), 3);
        Run("mouse up 420 320", "wait 1.3");
        Assert.Equal(-3.5f, PagesX(), 3);
        Assert.Equal(new[] { 8, 6, 8 }, new[] { Dot(0), Dot(1), Dot(2) });
        // A flick of 200 pixels still moves only one page, from -3.5 back to 0.
        Drag(200, false);
        Assert.Equal(0, PagesX(), 3);
        Run("press b_MoreGame", "release b_MoreGame");
        Assert.Contains("MoreGame", log.ToString());
        LeavesForStartSurface("ChooseLevel");
    }

    [Fact]
    public void PagesSnapOnSlowDragsAndStayAtTheEnds() {
        Run("scene ChooseLevel", "wait 0.02");
        // From 0, a slow -100 stays on the first page and a slow -250 reaches the second; after
        // that, flicks stop at the ends 0 and -7 however many are made.
        Drag(-100, true);
        Assert.Equal(0, PagesX(), 3);
        Drag(-250, true);
        Assert.Equal(-3.5f, PagesX(), 3);
        Drag(100, false);
        Drag(100, false);
        Assert.Equal(0, PagesX(), 3);
        Assert.Equal(6, Dot(0));
        Drag(-250, false);
        Assert.Equal(-3.5f, PagesX(), 3);
        for (int i = 0; i < 3; i++) Drag(-100, false);
        Assert.Equal(-7, PagesX(), 3);
        Assert.Equal(6, Dot(2));
    }

    [Fact]
    public void HelpPagesAndLeaves() {
        Run("scene Help", "wait 0.02");
        // Help pages the same way as ChooseLevel: one flick moves one page and the last page holds
        // at -7.
        Drag(-250, false);
        Assert.Equal(-3.5f, PagesX(), 3);
        Drag(100, false);
        Drag(-100, false);
        Assert.Equal(-3.5f, PagesX(), 3);
        Assert.Equal(new[] { 8, 6, 8 }, new[] { Dot(0), Dot(1), Dot(2) });
        Drag(-250, true);
        Drag(-100, false);
        Assert.Equal(-7, PagesX(), 3);
        LeavesForStartSurface("Help");
    }

    [Fact]
    public void UIItemSendsItsMessagesToTheTarget() {
        Run("scene StartSurface", "wait 0.02");
        ExUIItemEvent e = Get<ExUIItemEvent>("button");
        // A method name nothing handles shows through the log that the message goes out on release
        // and not on press, while the press alone moves the panel to (2, 1, 0) within 0.6 seconds.
        e.onclick = "Missing";
        Run("press button", "wait 0.6");
        Assert.Equal("(2, 1, 0)", Scene.Find("panel").transform.position.ToString());
        Assert.DoesNotContain("no receiver", log.ToString());
        Run("release button");
        Assert.Contains("SendMessage Missing has no receiver", log.ToString());
        Assert.DoesNotContain("SendMessage  has", log.ToString());
    }

    [Fact]
    public void ColorTweensOnPressAndRelease() {
        Run("scene StartSurface");
        tk2dSprite sprite = Get<tk2dSprite>("button");
        // Blanking the color shows it is white again after a frame; a press fades it toward half
        // grey, red reading 0.7 to 0.8 at 0.25 seconds and 0.5 by 0.55, and a release restores
        // white within 0.6.
        sprite.color = new Color(0, 0, 0, 0);
        Run("wait 0.02");
        Assert.Equal("(1, 1, 1, 1)", sprite.color.ToString());
        Run("press button", "wait 0.25");
        Assert.InRange(sprite.color.r, 0.7f, 0.8f);
        Run("wait 0.3");
        Assert.Equal("(0.5, 0.5, 0.5, 1)", sprite.color.ToString());
        Run("release button", "wait 0.6");
        Assert.Equal("(1, 1, 1, 1)", sprite.color.ToString());
    }

    [Fact]
    public void PanelTweensToItsTargetsAfterTheDelayAndBack() {
        Run("scene StartSurface", "move panel 1 0 0", "wait 0.02");
        Transform panel = Scene.Find("panel").transform;
        // With a one-second delay, position and rotation reach their targets within 0.6 seconds
        // but scale reaches 2 only a second later, and release brings all three back to the start
        // set by move panel.
        panel.gameObject.GetComponent<UIScaleTween>().delaytime = 1;
        Run("press button", "wait 0.6");
        Assert.Equal("(2, 1, 0)", panel.position.ToString());
        Assert.Equal("(0, 0, 90)", panel.rotation.eulerAngles.ToString());
        Assert.Equal("(1, 1, 1)", panel.localScale.ToString());
        Run("wait 1");
        Assert.Equal("(2, 2, 2)", panel.localScale.ToString());
        Run("release button", "wait 1.6");
        Assert.Equal("(1, 0, 0)", panel.position.ToString());
        Assert.Equal("(0, 0, 0)", panel.rotation.eulerAngles.ToString());
        Assert.Equal("(1, 1, 1)", panel.localScale.ToString());
    }

    [Fact]
    public void GameDataCalls() {
        GameData.isPC = true;
        GameData.isGameOver = GameData.isStop = GameData.isWin = true;
        // Reset clears the game-over, pause and win flags but keeps isPC and currentLevel; Rate
        // and MoreGames are checked only through their log lines.
        Run("set currentLevel 7", "call Reset", "call SetSound false", "call Rate", "call MoreGames");
        Assert.False(GameData.isGameOver || GameData.isStop || GameData.isWin || GameData.isOnSound);
        Assert.True(GameData.isPC && GameData.currentLevel == 7);
        Assert.Contains("Rate", log.ToString());
        Assert.Contains("MoreGame", log.ToString());
        // Loader is still absent 1.9 seconds after these calls and present by 2.1.
        Run("call WaitAndLoadLevel 2", "call Wait 1", "wait 1.9");
        Assert.Null(Scene.Find("Loader"));
        Run("wait 0.2");
        Assert.NotNull(Scene.Find("Loader"));
        Run("call LoadChooseLevel");
        Assert.Equal("ChooseLevel", Application.loadedLevelName);
        Run("call InstantiateLoading");
        Assert.NotNull(Scene.Find("loading(Clone)"));
        Run("call LoadStartSurface");
        Assert.Equal("StartSurface", Application.loadedLevelName);
    }
}
