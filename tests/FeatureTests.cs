/*
 * Plays each feature of the game from start to finish and checks what the player sees and what
 * gets saved. Each test first sets PlayerPrefs, the platform or the culture. It then starts the
 * game with Program.Start or Level and drives it with command strings passed to Run. It asserts on
 * scene objects and on the text Run collects in Out. The physics stub runs no simulation, so
 * contacts are sent as enter, exit and hit commands rather than coming from motion.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// One test for each thing the game offers, through the host's scenes and commands.
/// </summary>
public class FeatureTests : GameTest
{
    /// <summary>
    /// The Color stub offers only white and red, so blue is built here; the approximate == lets it
    /// match a colour the game computes.
    /// </summary>
    static readonly Color Blue = new Color(0f, 0f, 1f);

    [Fact]
    public void LevelSelectShowsNumbersStarsAndLocksAndLoadsTheLevel()
    {
        // Level 1's 5 is more than three but still lights all three stars. Level 2 has no key and
        // lights none. Level 3's 2 lights two stars but not the third.
        PlayerPrefs.SetInt("Level0_1", 5);
        PlayerPrefs.SetInt("Level0_3", 2);
        Program.Start();
        var first = Get<LevelLoadButton>("1");
        var second = Get<LevelLoadButton>("2");
        var third = Get<LevelLoadButton>("3");
        Assert.Equal("3", third.txt.text);
        Assert.True(first.star3.gameObject.activeSelf);
        Assert.False(second.star1.gameObject.activeSelf);
        Assert.True(third.star2.gameObject.activeSelf);
        Assert.False(third.star3.gameObject.activeSelf);
        // Level 4 is expected to open after level 3's stars, while level 5 stays locked because
        // level 4 has no stars.
        Assert.True(Get<Button>("4").interactable);
        Assert.False(Get<Button>("5").interactable);

        // The locked level refuses the click and reports it in Out, so only "click 2" goes on to
        // load a scene.
        Run("click 5", "click 2");
        Assert.Contains("5 is not interactable", Out);
        // Out keeps every line, so the banner's current state is read from the last line that
        // starts with AdMob banner.
        Assert.EndsWith("hidden", Out.Split('\n').Last(l => l.StartsWith("AdMob banner")).Trim());
        // The scene is expected to change only after a frame has run following the click.
        Run("frames 1");
        Assert.Equal("Level0_2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StarsCounterShowsTheSumOfTheLevelsStars()
    {
        PlayerPrefs.SetInt("Level0_2", 2);
        PlayerPrefs.SetInt("Level0_5", 3);
        // lineType sits beside the level keys but must not be counted: only 2 + 3 from Level0_2
        // and Level0_5 make the 5.
        PlayerPrefs.SetInt("lineType", 4);
        Program.Start();
        Assert.Equal("5", Get<Text>("Stars").text);
    }

    [Fact]
    public void LineTypeButtonsStoreTheTypeOrAskForStars()
    {
        PlayerPrefs.SetInt("Level0_1", 3);
        PlayerPrefs.SetInt("Level0_2", 2);
        Program.Start();
        var panel = Get<SelectLineMenu>("Lines").transform;
        Assert.All(panel.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));

        // Thirty frames let the panel finish opening before its children are checked. Picking red
        // stores line type 2.
        Run("click LinesOpen", "frames 30", "click LineRed");
        Assert.All(panel.Cast<Transform>(), t => Assert.True(t.gameObject.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("lineType"));
        Assert.False(Get<Button>("LineGreen").interactable);
        // With 3 + 2 = 5 stars, the green line stays locked and its label shows 6.
        Assert.Equal("6", Get<Text>("NeedGreen").text);
        Assert.False(Find("LineRed").transform.GetChild(0).gameObject.activeSelf);

        // Clicking the locked green button must leave the stored type at 2. Closing needs its own
        // thirty frames before every child is hidden again.
        Run("click LineGreen", "click LinesClose", "frames 30");
        Assert.Equal(2, PlayerPrefs.GetInt("lineType"));
        Assert.All(panel.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
    }

    [Fact]
    public void DrawnLineStopsAtBreakDrawAndSpeedsUpBalls()
    {
        PlayerPrefs.SetInt("lineType", 1);
        Level();
        // The mouse positions are screen pixels. The stroke runs right along one row and then down
        // toward (540, 800), with frames between moves so each position is picked up.
        Run("mouse 300 1100", "down", "frames 1", "mouse 700 1100", "frames 2", "mouse 540 800", "frames 2");
        var editor = Get<LineEditor>("LineEditor");
        var lines = editor.transform.Cast<Transform>().Select(t => t.GetComponent<LineCollider>()).ToList();
        Assert.Equal(2, lines.Count);
        Assert.Equal("LineBlue(Clone)", lines[0].name);
        // The first line is expected to end at y = -0.5 instead of at the mouse, which is where
        // the test's title puts the BreakDraw stop.
        Assert.Equal(-0.5f, lines[0].GetEndPoint().y, 3);
        Assert.Equal(lines[0].verts.ToArray(), lines[0].GetComponent<EdgeCollider2D>().points);
        Assert.Equal(lines[0].GetLength() + lines[1].GetLength(), editor.GetTotalLength(), 4);
        Assert.True(lines[0].GetLength() > 1f);
        var particles = Get<ParticleSystem>("ParticlesBlue(Clone)");
        Assert.True(particles.isPlaying);

        // Releasing the mouse stops the line's particles. The last two numbers of a ball command
        // are its velocity, here (2, 0).
        Run("up", "frames 1", "ball 0 4 2 0");
        Assert.False(particles.isPlaying);
        var ball = Get<Ball>("Ball1").GetRigidbody();
        Run("hit Ball1 LineBlue(Clone)");
        // A hit on the blue line is expected to raise the 2 to 2.1.
        Assert.Equal(2.1f, ball.velocity.x, 4);
    }

    [Fact]
    public void BallsFadeInDestroyAreasAndComeBackFreshFromThePool()
    {
        Level();
        Run("ball 0 4 0 -6");
        var ball = Get<Ball>("Ball1");
        // With gravity 3 and a downward speed of 6, the body is expected to switch to continuous
        // detection after one frame.
        ball.SetGravity(3f);
        Run("frames 1");
        Assert.Equal(CollisionDetectionMode2D.Continuous, ball.GetRigidbody().collisionDetectionMode);

        // After 5 frames in the area the ball is still fading; after 15 it is inactive, so the
        // fade ends between those counts.
        Run("enter Ball1 DestroyBall", "frames 5");
        Assert.True(ball.gameObject.activeSelf);
        Run("frames 10");
        Assert.False(ball.gameObject.activeSelf);

        // The new ball reuses the pooled Ball1 object. It must come back white, with gravity 1
        // and, after a frame, discrete detection.
        Run("ball 1 1");
        Assert.Contains("Ball1", Out.Split('\n').Last(l => l.StartsWith("Ball")));
        Assert.True(ball.gameObject.activeSelf);
        Assert.Equal(Color.white, ball.GetColor());
        Assert.Equal(1f, ball.GetGravity());
        Run("frames 1");
        Assert.Equal(CollisionDetectionMode2D.Discrete, ball.GetRigidbody().collisionDetectionMode);
    }

    [Fact]
    public void BucketCountsItsColourInAndOutAndTurnsFull()
    {
        Level();
        var bucket = Get<Bucket>("BucketRed");
        Run("ball 0 4", "enter Ball1 ColorChanger", "enter Ball1 BucketRed", "frames 1");
        Assert.Equal("1", Get<TextMesh>("Counter").text);
        Run("exit Ball1 BucketRed", "frames 1");
        Assert.Equal("2", Get<TextMesh>("Counter").text);

        Run("enter Ball1 BucketRed", "ball 0 4", "enter Ball2 ColorChanger", "enter Ball2 BucketRed", "frames 1");
        Assert.False(bucket.IsFull);
        Run("ball 0 4", "enter Ball3 ColorChanger", "enter Ball3 BucketRed", "frames 1");
        Assert.True(bucket.IsFull);
        Assert.Equal("0", Get<TextMesh>("Counter").text);
        Assert.Equal("full", bucket.GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void OrbsRecolourStarSplitFlipTeleportAndDestroyBalls()
    {
        Level();
        Run("ball 0 4 0 -2", "enter Ball1 ColorChanger", "ball 0 4 1 0", "enter Ball2 ColorChanger");
        var ball = Get<Ball>("Ball1");
        // The changer moves on to its next colour after each ball, so Ball1 gets red and Ball2
        // blue.
        Assert.Equal(Color.red, ball.GetColor());
        Assert.Equal(Blue, Get<Ball>("Ball2").GetColor());
        Assert.Equal("woof", Get<AudioSource>("ColorChanger").lastPlayed.name);

        Run("enter Ball1 Star", "enter Ball1 GravitySwitcher", "frames 1");
        Assert.True(ball.Stared);
        Assert.True(ball.GetComponentInChildren<ParticleSystem>().isPlaying);
        // The gravity switcher flips the gravity from 1 to -1.
        Assert.Equal(-1f, ball.GetGravity());

        Run("enter Ball1 Splitter");
        var split = Get<Ball>("Ball3");
        // The split ball copies colour, star and flipped gravity. Ball1's speed of 2 downward is
        // turned 45 degrees each way, so each part gets 2 × cos 45° ≈ 1.414 on each axis.
        Assert.Equal(Color.red, split.GetColor());
        Assert.True(split.Stared);
        Assert.Equal(-1f, split.GetGravity());
        Assert.Equal(1.414f, ball.GetRigidbody().velocity.x, 3);
        Assert.Equal(-1.414f, split.GetRigidbody().velocity.x, 3);
        Assert.Equal(-1.414f, split.GetRigidbody().velocity.y, 3);

        Run("enter Ball1 Teleport");
        Assert.Equal(Find("TeleportOut").transform.position, ball.transform.position);

        var destroyed = Get<Ball>("Ball2");
        // The destroy orb stops the ball at once and deactivates it within 12 frames.
        Run("enter Ball2 DestroyOrb", "frames 12");
        Assert.Equal(Vector2.zero, destroyed.GetRigidbody().velocity);
        Assert.False(destroyed.gameObject.activeSelf);
    }

    [Fact]
    public void FinishedLevelSavesStarsAndOffersTheNextLevel()
    {
        Level();
        for (int i = 1; i <= 4; i++)
        {
            // Because the changer alternates red and blue, odd balls go to the red bucket and even
            // ones to the blue, each after a star. This is expected to finish the level with three
            // stars.
            Run("ball 0 4", "enter Ball" + i + " ColorChanger", "enter Ball" + i + " Star", "enter Ball" + i + (i % 2 == 1 ? " BucketRed" : " BucketBlue"));
        }
        Run("frames 1");
        Assert.Equal(3, PlayerPrefs.GetInt("Level0_1"));
        Assert.Equal(1, Purchaser.GetConsumableCount(Purchaser.kProductIDSlowdown));
        // The finish menu stays off at first. Particles start within 300 frames, and the menu
        // shows within 500 with time slowed to 0.03.
        Assert.False(Get<Canvas>("FinishLevelMenu").enabled);

        Run("frames 300");
        Assert.True(Get<ParticleSystem>("Particles70").isPlaying);
        Assert.True(Get<FinishParticles>("Particles100").isPlaying);
        Run("frames 200");
        Assert.True(Get<Canvas>("FinishLevelMenu").enabled);
        Assert.Equal(0.03f, Time.timeScale);
        Assert.Equal(3, Get<Animator>("Stars").GetInteger("Stars"));
        Assert.True(Find("SlowdownBonus").activeSelf);

        // Next loads the following level and puts the time scale back to the normal 0.65.
        Run("click Next", "frames 1");
        Assert.Equal("Level0_2", SceneManager.GetActiveScene().name);
        Assert.Equal(0.65f, Time.timeScale);
    }

    [Fact]
    public void PauseMenuPausesResumesAndLeavesTheLevel()
    {
        Level();
        // Pause cuts the time scale to 0.005, swaps the HUD for the in-game menu, blurs the camera
        // and shows the banner, whose state is the last line of Out.
        Run("ball 0 4", "click Pause");
        Assert.Equal(0.005f, Time.timeScale);
        Assert.True(Get<Canvas>("InGameMenu").enabled);
        Assert.False(Get<Canvas>("HUD").enabled);
        Assert.True(Get<BlurOptimized>("Main Camera").enabled);
        Assert.EndsWith("shown", Out.Trim());

        // Resume restores 0.65 and undoes each of those changes.
        Run("click Resume");
        Assert.Equal(0.65f, Time.timeScale);
        Assert.False(Get<Canvas>("InGameMenu").enabled);
        Assert.True(Get<Canvas>("HUD").enabled);
        Assert.False(Get<BlurOptimized>("Main Camera").enabled);
        Assert.EndsWith("hidden", Out.Trim());

        var ball = Get<Ball>("Ball1");
        // Sending the app to the background is expected to open the same pause menu.
        Run("background");
        Assert.True(Get<Canvas>("InGameMenu").enabled);
        // Leaving for the menu deactivates the level's ball and loads the menu scene within two
        // frames.
        Run("click Menu", "frames 2");
        Assert.False(ball.gameObject.activeSelf);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RestartResetsTheLevelAndEveryEighthRestartShowsAnInterstitial()
    {
        Level();
        Run("mouse 300 1100", "down", "frames 1", "mouse 700 1100", "frames 1", "up");
        Run("ball 0 4", "enter Ball1 ColorChanger", "enter Ball1 BucketRed", "frames 1");
        var swing = Find("Swing").transform;
        swing.position = new Vector3(1f, 3f);
        // The reset is immediate: the line length returns to zero, the changer goes back to red
        // and the swing returns to (1, 1).
        Run("click Restart");
        Assert.Equal(0f, Get<LineEditor>("LineEditor").GetTotalLength());
        Assert.Equal(Color.red, Get<ColorChanger>("ColorChanger").color);
        Assert.Equal(new Vector3(1f, 1f), swing.position);
        Run("frames 1");
        // A destroyed UnityEngine object converts to false, so the old swing is expected to be
        // gone one frame after the restart.
        Assert.False(swing);

        int Shown() => Out.Split('\n').Count(l => l.Contains("interstitial") && l.Contains("shown"));
        // The first restart above already counts toward the eighth, so the loop stops at the first
        // interstitial shown. After that, 7 more restarts show none and the next one shows the
        // second.
        for (int i = 0; i < 8 && Shown() == 0; i++) Run("click Restart", "frames 2");
        Assert.Equal(1, Shown());
        for (int i = 0; i < 7; i++) Run("click Restart", "frames 2");
        Assert.Equal(1, Shown());
        Run("click Restart", "frames 2");
        Assert.Equal(2, Shown());
    }

    [Fact]
    public void SlowdownDividesTheTimeScaleAndSurvivesAPause()
    {
        Level();
        // Slowdown halves the normal 0.65 to 0.325 and sets the camera's Slowdown flag.
        Run("click SlowdownOn");
        Assert.Equal(0.325f, Time.timeScale);
        Assert.True(Get<Animator>("Main Camera").GetBool("Slowdown"));
        // Restart is refused while paused, and resuming must bring back 0.325, not the normal
        // 0.65.
        Run("click Pause", "click Restart", "click Resume");
        Assert.Contains("Restart is not interactable", Out);
        Assert.Equal(0.325f, Time.timeScale);

        Run("click SlowdownOff");
        Assert.Equal(0.65f, Time.timeScale);
        Assert.False(Get<Animator>("Main Camera").GetBool("Slowdown"));
    }

    [Fact]
    public void AdControllerRequestsWithTheTestDeviceAndUtilsBuildsTheNativeRequest()
    {
        Program.Start();
        // test is set after start but before the first frame, so the request made on that frame is
        // expected to list this device's identifier.
        AdController.Instance.test = true;
        Run("frames 1");
        Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID: loaded (unity-3.0.5, test devices: " + SystemInfo.deviceUniqueIdentifier + ")", Out);

        var request = new AdRequest.Builder().AddTestDevice("device").Build();
        // Take reads back the native request that BuildAdRequest built from the managed one, so
        // its fields can be compared; gender was never set.
        var native = GoogleMobileAds.iOS.Externs.Take(GoogleMobileAds.iOS.Utils.BuildAdRequest(request));
        Assert.Equal(new[] { "device" }, native.testDevices);
        Assert.Equal("unity-3.0.5", native.requestAgent);
        Assert.Null(native.gender);
    }

    [Fact]
    public void SettingsKeepMusicAndShowPlatformButtons()
    {
        // A desktop platform hides restore purchases, and the bought no-ads item hides its button,
        // while unlocking all levels is offered.
        Application.platform = RuntimePlatform.WindowsPlayer;
        PlayerPrefs.SetInt("Music", 0);
        Purchaser.SetBoughtConsumable(Purchaser.kProductIDNoAD, 1);
        Program.Start();
        Assert.True(AudioListener.pause);
        var config = Get<ConfigMenuController>("Settings");
        Assert.False(config.musicToggle.isOn);
        Assert.False(config.noAdButton.gameObject.activeSelf);
        Assert.False(config.restorePurchases.gameObject.activeSelf);
        Assert.True(config.openAllButton.gameObject.activeSelf);

        // Turning music on stores 1, unpauses and sets full volume; OpenAll gives the last level,
        // Level0_20, three stars.
        Run("click SettingsOpen", "frames 30", "toggle MusicToggle", "click OpenAll");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.False(AudioListener.pause);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(3, PlayerPrefs.GetInt("Level0_20"));
    }

    [Fact]
    public void LanguageLoadsThroughPersistentStorageOnAndroid()
    {
        var culture = CultureInfo.CurrentCulture;
        // The culture is changed only around start and restored in finally, so a failing start
        // leaves the other tests on their own culture.
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            Application.platform = RuntimePlatform.Android;
            // Deleting db first makes start write it into persistent storage, which Android reads
            // from.
            File.Delete(Path.Combine(Application.persistentDataPath, "db"));
            Program.Start();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "db")));
        Assert.DoesNotContain("language does not exist", Out);
        // A key missing from the loaded language returns an empty string and logs its name.
        Assert.Equal("", Lang.GetString("title"));
        Assert.Contains("The specified string does not exist: title", Out);
    }

    [Fact]
    public void PanelsFadeAndTakeInputOnlyWhileVisible()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        Program.Start();
        var settings = Get<PanelController>("Settings");
        Assert.False(settings.exitButton.activeSelf);
        Assert.True(Get<ConfigMenuController>("Settings").restorePurchases.gameObject.activeSelf);
        // On iPhone the exit button is hidden and restore purchases is shown; Slowdown cannot be
        // used from the menu.
        Run("click Slowdown");
        Assert.Contains("Slowdown is not interactable", Out);

        // Thirty frames complete the fade-in, after which the panel is opaque and takes input.
        Run("click SettingsOpen", "frames 30");
        Assert.Equal(1f, settings.GetComponent<CanvasGroup>().alpha);
        Assert.True(settings.GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.True(Get<AudioSource>("SettingsOpen").isPlaying);

        // Closing fades the panel to 0 and stops input, so a hidden panel cannot be clicked.
        Run("click SettingsClose", "frames 30");
        Assert.Equal(0f, settings.GetComponent<CanvasGroup>().alpha);
        Assert.False(settings.GetComponent<CanvasGroup>().interactable);

        settings.ExitGame();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuPartsRateTurnKeepMusicAndLoadScenes()
    {
        Program.Start();
        // Rate opens the store page, and the two swipes add 30 + 15 = 45 degrees to the logo's y
        // angle.
        Run("click Rate", "swipe 30", "swipe 15");
        Assert.Contains("Application: open market://details?id=", Out);
        Assert.Equal(45f, Find("Logo").transform.eulerAngles.y);

        var music = Find("Music");
        // Music must survive loading level 1, and closing the tutorial destroys it, so Find then
        // throws.
        Run("click 1", "frames 2", "click TutorialClose", "frames 1");
        Assert.True(music);
        Assert.Throws<System.InvalidOperationException>(() => Find("Tutorial"));

        Get<LevelLoader>("InGameMenu").LoadScene("Level0_3");
        Run("frames 1");
        Assert.Equal("Level0_3", SceneManager.GetActiveScene().name);
        Get<LevelLoader>("InGameMenu").LoadMenu();
        Run("frames 1");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AreasBuildTheirMeshOutlineAndColourFromTheCollider()
    {
        Level();
        var destroy = Get<DestroyBall>("DestroyBall");
        // Six indices make the two triangles of one quad. The outline repeats its first corner as
        // its fifth point to close the loop.
        Assert.Equal(6, destroy.GetComponent<MeshFilter>().mesh.triangles.Length);
        var outline = destroy.GetComponent<LineRenderer>().positions;
        Assert.Equal(5, outline.Length);
        Assert.Equal(outline[0], outline[4]);
        // Both areas expect red, set through _EmisColor on the destroy area and _TintColor on
        // BreakDraw, which has four triangles.
        Assert.Equal(Color.red, destroy.GetComponent<MeshRenderer>().sharedMaterial.GetColor("_EmisColor"));

        var breakDraw = Get<BreakDraw>("BreakDraw");
        Assert.Equal(12, breakDraw.GetComponent<MeshFilter>().mesh.triangles.Length);
        Assert.Equal(Color.red, breakDraw.GetComponent<MeshRenderer>().sharedMaterial.GetColor("_TintColor"));
        breakDraw.Scale(new Vector2(2f, 3f));
        destroy.Scale(new Vector2(2f, 2f));
        // Scaling rebuilds the mesh and outline on the next frame. A 2 by 2 destroy area puts its
        // closing corner at (-1, -1), half the size on each side.
        Run("frames 1");
        Assert.Equal(new Vector3(2f, 1.5f, 0f), breakDraw.GetComponent<MeshFilter>().mesh.vertices[2]);
        Assert.Equal(new Vector3(-1f, -1f, 0f), destroy.GetComponent<LineRenderer>().positions[4]);
    }

    [Fact]
    public void CameraEffectsBodiesAndPoolsDoTheirPart()
    {
        Level();
        Assert.True(Get<Animator>("Main Camera").GetBool("CameraStart"));
        var displacement = Get<DisplacementCamera>("DisplacementCamera");
        // The displacement camera renders into a 540-pixel-wide texture, which the main camera's
        // effect material reads as _DisplacementTex.
        Assert.Equal(540, displacement.rt.width);
        Assert.Same(displacement.rt, Get<Displacements>("Main Camera").mat.GetTexture("_DisplacementTex"));
        Assert.Equal(5.625f, Find("Background").transform.localScale.x, 3);
        Assert.NotNull(Get<Camera>("BackgroundCamera").targetTexture);

        var swing = Find("Swing");
        var joint = swing.GetComponent<SpringJoint2D>();
        swing.transform.position = new Vector3(2f, 0f);
        Run("frames 1");
        Assert.Equal(new Vector3(1f, 0f), swing.transform.position);
        Assert.False(Get<Animator>("Main Camera").GetBool("CameraStart"));
        // The RestartLevel event replaces the spring joint with a new one connected to Anchor and
        // returns the swing to (1, 1) a frame later.
        EventManager.TriggerEvent("RestartLevel");
        Run("frames 1");
        Assert.False(joint);
        Assert.Same(Get<Rigidbody2D>("Anchor"), swing.GetComponent<SpringJoint2D>().connectedBody);
        Assert.Equal(new Vector3(1f, 1f), swing.transform.position);

        // Two spawns need two shock waves. After one is deactivated, the third spawn reuses it, so
        // the pool keeps two children and the reused wave's child takes the scale 0.3.
        ShockWavePool.Spawn(Vector2.zero, 0.5f);
        ShockWavePool.Spawn(Vector2.one, 0.2f);
        var pool = ShockWavePool.Instance.transform;
        Assert.Equal(2, pool.childCount);
        pool.GetChild(0).GetComponent<PublicDeactive>().DoDeactive();
        ShockWavePool.Spawn(Vector2.one, 0.3f);
        Assert.Equal(2, pool.childCount);
        Assert.Equal(0.3f, pool.GetChild(0).GetChild(0).localScale.x);
        Assert.Same(ShockWavePool.Instance, Object.FindObjectsOfType(typeof(ShockWavePool)).Single());

        // Restarting releases the displacement texture, which the stub destroys.
        Run("click Restart", "frames 1");
        Assert.False(displacement.rt);
    }
}
