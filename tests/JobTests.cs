using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's world, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each job in shared/JOBS.md, on the scene that example/ builds, driven by typed commands.</summary>
public class JobTests
{
    const string Agree = "touch 140 300", Coin = "touch 400 200", Catch = "touch 400 100", Refill = "touch 240 100";
    const string InsertCoinMsg = "^ Please Insert Coin";
    readonly string data = Directory.CreateTempSubdirectory("arufo").FullName;

    Host Launch(bool agree = true)
    {
        Application.persistentDataPath = data;
        Host h = Host.Build();
        if (agree) h.Run(Agree);
        return h;
    }

    static GameObject[] Bears() { return Engine.Objects.Where(o => o.name == "Bear(Clone)").ToArray(); }

    static AndroidJavaObject Activity()
    {
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }

    static float Distance(Vector3 a, Vector3 b) { return System.MathF.Sqrt((a - b).sqrMagnitude); }

    [Fact]
    public void FirstLaunchWarnsUntilAgreedAndLaterLaunchesSkipIt()
    {
        Host h = Launch(agree: false);
        Assert.True(h.WarnDialog.active);
        Assert.False(h.Gui.gameObject.active);
        h.Run("touch 340 300");
        Assert.True(Application.quitRequested);
        h.Run(Agree);
        Assert.True(File.Exists(Path.Combine(data, "notfirstStart.dat")));
        Assert.False(h.WarnDialog.active);
        Assert.True(h.Gui.gameObject.active);
        Assert.NotNull(Host.Find("Joystick"));

        h = Launch(agree: false);
        Assert.False(h.WarnDialog.active);
        Assert.True(h.Gui.gameObject.active);
    }

    [Fact]
    public void GameUiStartsOnTheCoinPrompt()
    {
        Host h = Launch(agree: false);
        h.Gui.UIStatus2.text = "left over";
        h.Run(Agree);
        Assert.Same(h.Gui, Host.Find("GUIManager").GetComponent<ARUFO_GUIManager>().CurGUIState);
        Assert.Equal(InsertCoinMsg, h.Gui.UIStatus.text);
        Assert.Equal("", h.Gui.UIStatus2.text);
        Assert.Same(h.Gui.CatchButtonUp, h.Gui.CatchButton.renderer.material.mainTexture);
        Assert.Same(h.Gui.RefillButtonUp, h.Gui.RefillButton.renderer.material.mainTexture);
        Assert.Same(h.Gui.CoinButtonUp, h.Gui.CoinButton.renderer.material.mainTexture);
    }

    [Fact]
    public void CoinStartsARoundAndACoinDuringOneIsIgnored()
    {
        Host h = Launch();
        h.Run(Coin);
        Assert.True(h.Claw.isActivated);
        Assert.False(h.Claw.ClawColliders[0].isTrigger);
        Assert.Equal("Ready ! ", h.Gui.UIStatus.text);
        Assert.True(Activity().bannerShown);

        h.Run(Catch);
        h.Run(Coin);
        Assert.True(h.Claw.GetComponent<Animation>().IsPlaying("CatchDown"));
    }

    [Fact]
    public void JoystickSteersTheClawWithinItsBoundsOnlyDuringARound()
    {
        Host h = Launch();
        Vector3 start = h.Claw.transform.localPosition;
        h.Run("touch 80 100 140 160 2");
        h.Run(Coin);
        h.Run("touch 80 100 100 100 2");
        h.Run("wait 1");
        Assert.Equal(start, h.Claw.transform.localPosition);

        h.Run("touch 80 100 140 160 4");
        h.Run("wait 5");
        Vector3 end = h.Claw.UFOEndPos.localPosition, now = h.Claw.transform.localPosition;
        Assert.InRange(now.x, end.x - 0.01f, end.x);
        Assert.InRange(now.z, end.z - 0.01f, end.z);
    }

    [Fact]
    public void CatchTakesTheBearTouchedWithinReachAndReleasesItAtTheStart()
    {
        Host h = Launch();
        h.Run("wait 2");
        h.Run(Coin);
        h.Run("touch 80 100 140 160 1");
        h.Run("wait 3");
        int releases = 0;
        UFO_Catcher_ControllerOnReleaseHandle release = h.Claw.OnRelease;
        h.Claw.OnRelease = () => { releases++; release(); };
        h.Run(Catch);
        h.Run(Catch);
        Vector3 c = h.Claw.CatcherObj.position;
        GameObject far = Host.Find("Bear(Clone)");
        far.name = "FarBear";
        h.Run("move FarBear -0.4 0.3 2.4");
        h.Run("contact Hook FarBear");
        string underHook = string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0} {1} {2}", c.x, c.y - 0.05f, c.z);
        h.Run("move FarBear" + underHook);
        h.Run("move Bear(Clone)" + underHook);
        GameObject near = Host.Find("Bear(Clone)");
        h.Run("contact Hook Bear(Clone)");
        h.Run("wait 1");
        Assert.Same(h.Claw.CatcherObj, near.transform.parent);
        Assert.Null(far.transform.parent);

        h.Run("wait 6");
        Vector3 org = h.Claw.UFOOrgPos.localPosition;
        Assert.True(Distance(org, h.Claw.transform.localPosition) < 0.032f);
        Assert.Null(near.transform.parent);
        Assert.True(Distance(org + new Vector3(0, -0.65f, 0), near.transform.position) < 0.05f);
        Assert.Equal(InsertCoinMsg, h.Gui.UIStatus.text);
        Assert.False(h.Claw.isActivated);
        Assert.Equal(1, releases);
    }

    [Fact]
    public void PresentInTheChuteIsCountedAndAFullSetIsAnnounced()
    {
        Host h = Launch();
        h.Run("wait 8");
        h.Run(Coin);
        for (int caught = 1; caught <= h.Presents.totalPresentCount; caught++)
        {
            h.Run("contact Bear(Clone) Chute");
            Assert.Equal(caught, h.Presents.AvaliablePresentCount);
            Assert.Equal(8 - caught, Bears().Length);
            Assert.Equal(caught < 8 ? "You Got A Present!" : "You made it!", h.Gui.UIStatus2.text);
        }
        Assert.False(Activity().bannerShown);
        Assert.True(h.Gui.RefillButton.gameObject.active);
    }

    [Fact]
    public void RefillRespawnsTheCaughtPresentsOneASecondButNotDuringARound()
    {
        Host h = Launch();
        h.Run("wait 3");
        Assert.Equal(4, Bears().Length);
        h.Run("wait 5");
        h.Run("contact Bear(Clone) Chute");
        h.Run("contact Bear(Clone) Chute");
        h.Run(Coin);
        h.Run(Refill);
        h.Run("wait 2");
        Assert.Equal(6, Bears().Length);
        Assert.True(h.Gui.RefillButton.gameObject.active);

        h.Run(Catch);
        h.Run("wait 5");
        h.Run(Refill);
        Assert.False(h.Gui.RefillButton.gameObject.active);
        Assert.Equal(7, Bears().Length);
        h.Run("wait 2");
        Assert.Equal(8, Bears().Length);
        Assert.Equal(0, h.Presents.AvaliablePresentCount);
        Assert.All(Bears(), b => Assert.Contains(h.Presents.RespwanPoints, p => Distance(p.position, b.transform.position) <= 0.1f));
    }

    [Fact]
    public void HeldButtonShowsItsDownTexture()
    {
        Host h = Launch();
        var finger = new Touch { phase = TouchPhase.Began, position = new Vector2(400, 100) };
        h.Step(finger);
        finger.phase = TouchPhase.Stationary;
        h.Step(finger);
        Assert.Same(h.Gui.CatchButtonDown, h.Gui.CatchButton.renderer.material.mainTexture);
        finger.phase = TouchPhase.Ended;
        h.Step(finger);
        Assert.Same(h.Gui.CatchButtonUp, h.Gui.CatchButton.renderer.material.mainTexture);
    }

    [Fact]
    public void QuitButtonAsksTheEngineToQuit()
    {
        Host h = Launch();
        h.Run("touch 420 760");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void FallenOrStuckBearRespawns()
    {
        Host h = Launch();
        Vector3 respawn = new Vector3(-0.2f, 0.4f, 2.91f);
        h.Run("move Bear(Clone) 0 -4 3");
        h.Run("wait 0.1");
        Assert.True(Distance(respawn, Host.Find("Bear(Clone)").transform.position) <= 0.05f);

        h.Run("move Bear(Clone) 0.5 0.6 3");
        h.Run("contact Bear(Clone) WallRight 1.5");
        Assert.Equal(new Vector3(0.5f, 0.6f, 3), Host.Find("Bear(Clone)").transform.position);
        h.Run("contact Bear(Clone) WallRight 2.5");
        Assert.True(Distance(respawn, Host.Find("Bear(Clone)").transform.position) <= 0.05f);
    }

    [Fact]
    public void TrackingFreesTheCameraAndLosingItEasesTheHandleBack()
    {
        Host h = Launch();
        h.Run("touch 100 500 200 500 1");
        Assert.Same(h.FocusObj.transform, Camera.mainCamera.transform.parent);
        h.Run("track found");
        Assert.True(h.Swipe.isArOn);
        Assert.Null(Camera.mainCamera.transform.parent);

        h.Run("move ManHandleObj 0.5 0.2 2.5");
        h.Run("track lost");
        h.Run("wait 1");
        Assert.True(h.Swipe.isArOn);
        h.Run("wait 4");
        Assert.False(h.Swipe.isArOn);
        Assert.True(Distance(new Vector3(0, 0, 2.9f), h.ManHandleObj.transform.position) < 0.032f);
    }

    [Fact]
    public void SwipeInItsBandTurnsTheViewThenSettlesOnAQuarterTurn()
    {
        Host h = Launch();
        Vector3 camera = Camera.mainCamera.transform.position;
        h.Run("touch 100 200 300 200 1");
        Assert.Equal(0, h.FocusObj.transform.eulerAngles.y, 3);
        h.Run("touch 100 500 150 500 1");
        Assert.InRange(h.FocusObj.transform.eulerAngles.y, 55, 60);
        Assert.True(Distance(camera, Camera.mainCamera.transform.position) > 1);
        h.Run("wait 6");
        Assert.InRange(h.FocusObj.transform.eulerAngles.y, 89.5f, 90.5f);

        h.Run("track found");
        h.Run("touch 100 500 150 500 1");
        Assert.Equal(0, h.FocusObj.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void AdsInitWithThePublisherIdAndToggleTheBanner()
    {
        Host h = Launch();
        Assert.Equal("YOUR_PUBLISHER_ID", Activity().publisherId);
        Assert.False(Activity().bannerShown);
        AdsController ads = Host.Find("AdsController").GetComponent<AdsController>();
        ads.EnableAds();
        Assert.True(Activity().bannerShown);
        ads.DisableAds();
        Assert.False(Activity().bannerShown);
    }
}
