/*
 * Each test loads the example's scene over a fresh temporary folder and drives it through
 * Program.command. Every command runs one frame, and a wait runs the given seconds as frames of
 * 1/32 s. The checks read gameManager, its playManager and uiManager, the plugin stub and the
 * camera pivot. The camera is compared with the place that Program.load gave each scene's camera
 * transform.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The scene jobs, through the example's scene and its typed commands, over a new save folder.
/// </summary>
public class sceneTest
{
    private gameManager gm;
    private androidPlugin plugin;

    public sceneTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Program.load();
        gm = Program.gameMgr;
        plugin = gm.GetComponent<androidPlugin>();
    }

    private static Vector3 camPlace(string scene)
    {
        // These places are (index, 1, -10), with the index taken from the scene names in
        // Program.load, so each scene's target is distinct.
        return GameObject.Find("mainCamTransformObj").transform.Find(scene + "CamTransform").localPosition;
    }

    private Vector3 camera()
    {
        return gm.mainCamTargetAniScript.transform.localPosition;
    }

    [Fact]
    public void openingPlacesCameraAndLogsInOnAFirstPlay()
    {
        // 0.1 s rounds to 3 frames (0.1 / 0.03125 = 3.2).
        Program.command("wait 0.1");
        Assert.Equal(camPlace("opening"), camera());
        Assert.True(plugin.loggedIn);
        Assert.True(gm.firstPlay);
    }

    [Fact]
    public void openingSequenceEndsInIntroWithTheCatRunning()
    {
        // 5.9 s is 189 frames, which is just short of the end of the opening, so the intro object
        // is still active.
        Program.command("wait 5.9");
        Assert.Equal(sceneTypes.opening, gm.scene);
        Assert.True(GameObject.Find("intro").activeSelf);
        Program.command("wait 1");
        Assert.False(GameObject.Find("Plane009").GetComponent<Renderer>().enabled);
        Assert.Equal(new Vector2(0f, -0.5f), GameObject.Find("Cylinder007").GetComponent<Renderer>().material.mainTextureOffset);
        Assert.True(GameObject.Find("cat").GetComponent<Animation>().IsPlaying("run"));
        Assert.Equal(sceneTypes.intro, gm.scene);
        // GameObject.Find skips inactive objects, so null here means the opening turned intro off.
        Assert.Null(GameObject.Find("intro"));
    }

    [Fact]
    public void sceneChangesMoveTheCameraAndSetUpEachScene()
    {
        Program.command("wait 7");
        foreach (string scene in new[] { "rankingBoard", "setting" })
        {
            Program.command("scene " + scene);
            Program.command("wait 1");
            Assert.Equal(camPlace(scene), camera());
        }
        // On a first play, choosing selectCat leads straight into a tutorial run.
        Program.command("scene selectCat");
        Assert.Equal(sceneTypes.play, gm.scene);
        Assert.True(gm.tutorial);
        gm.firstPlay = false;
        gm.ud.selectCat = 2;
        Program.command("scene selectCat");
        Assert.True(plugin.bannerShown);
        Assert.True(gm.uiMgr.uiSceneSelectCat.activeSelf);
        gm.playMgr.currentDistance = 5f;
        gm.playMgr.stage = 3;
        Program.command("scene intro");
        Assert.Equal(0f, gm.playMgr.currentDistance);
        Assert.Equal(0f, gm.playMgr.map.localPosition.z);
        Assert.Equal(0, gm.playMgr.stage);
        Assert.False(plugin.bannerShown);
        // The selected cat 2 at a spacing of 2 slides the list to x = -4.
        Assert.Equal(new Vector3(-4f, 0f, 0f), gm.uiMgr.uiSceneSelectCat.transform.localPosition);
        Assert.False(gm.uiMgr.uiSceneSelectCat.activeSelf);
    }

    [Fact]
    public void playStartsEachKindOfRunFromItsPlaceAndSaves()
    {
        Program.command("wait 7");
        gm.firstPlay = false;
        gm.playMgr.catDistance = 30f;
        Program.command("scene selectCat");
        Program.command("scene play");
        Assert.Equal(30f, gm.playMgr.currentDistance);
        // With catDistance 30, a normal run starts at 30 with the map 45 back along z.
        Assert.Equal(-45f, gm.playMgr.map.localPosition.z);
        Assert.False(plugin.bannerShown);
        Assert.True(File.Exists(Application.persistentDataPath + "/playerData.dat"));
        Program.command("wait 1");
        // 32 frames at runSpeed 10 add 32 × 0.3125 = 10, giving 40.
        Assert.Equal(40f, gm.playMgr.currentDistance);
        foreach (bool tutorial in new[] { true, false })
        {
            gm.tutorial = tutorial;
            gm.magnetDemo = !tutorial;
            Program.command("scene score");
            Program.command("scene play");
            // Tutorial and magnet-demo runs both start from 0, with the map at -65.
            Assert.Equal(0f, gm.playMgr.currentDistance);
            Assert.Equal(-65f, gm.playMgr.map.localPosition.z);
        }
    }

    [Fact]
    public void scoreMarksNewRecordsAndUsesUpAOneUseMagnet()
    {
        Program.command("wait 7");
        gm.firstPlay = false;
        gm.ud.score = 150;
        gm.ud.hasMagnet = 1;
        gm.ud.magnet = true;
        Program.command("scene play");
        Program.command("wait 2");
        // Deleting the file shows that entering the score scene writes it again.
        File.Delete(Application.persistentDataPath + "/playerData.dat");
        Program.command("scene score");
        // 2 s of running gives a score of 200, above the stored 150, so it is posted and marked as
        // a new record.
        Assert.Equal(200, gm.ud.score);
        Assert.Equal(200, plugin.postedScore);
        Assert.True(gm.uiMgr.newRecord.activeSelf);
        // The one-use magnet is spent; below, an unlimited magnet (-1) stays after a run.
        Assert.Equal(0, gm.ud.hasMagnet);
        Assert.True(File.Exists(Application.persistentDataPath + "/playerData.dat"));
        Assert.True(plugin.bannerShown);
        gm.ud.hasMagnet = -1;
        gm.ud.magnet = true;
        Program.command("scene play");
        Program.command("wait 1");
        Program.command("scene score");
        // A 1 s run scores below 200, so the record and the hidden mark both stay.
        Assert.Equal(200, gm.ud.score);
        Assert.False(gm.uiMgr.newRecord.activeSelf);
        Assert.Equal(-1, gm.ud.hasMagnet);
    }

    [Fact]
    public void backKeyLeavesScenesAndQuitsFromIntro()
    {
        Program.command("wait 7");
        Program.command("scene selectCat");
        Program.command("back");
        // While it is still the first play, back does not leave the tutorial run.
        Assert.Equal(sceneTypes.play, gm.scene);
        gm.firstPlay = false;
        Program.command("back");
        Assert.Equal(sceneTypes.intro, gm.scene);
        foreach (string scene in new[] { "selectCat", "score", "setting" })
        {
            Program.command("scene " + scene);
            Program.command("back");
            Assert.Equal(sceneTypes.intro, gm.scene);
        }
        // Leaving the setting scene with back has saved the settings file.
        Assert.True(File.Exists(Application.persistentDataPath + "/settingData.dat"));
        Assert.False(Application.hasQuit);
        // Back in intro quits the application, so the player loop stops.
        Program.command("back");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void rewardsAddCoinsAndMagnets()
    {
        Program.command("rewardCoin");
        Program.command("rewardCoin");
        // Two rewards from a new save give 5000, so each adds 2500.
        Assert.Equal(5000, gm.ud.coin);
        Assert.Equal("5000", gm.uiMgr.coinTm.text);
        Program.command("rewardMagnet");
        Assert.Equal(1, gm.ud.hasMagnet);
        Assert.False(gm.uiMgr.magnetWindow.activeSelf);
        gm.activeInfinityMagnet();
        Assert.Equal(-1, gm.ud.hasMagnet);
    }

    [Fact]
    public void newVersionAndSelfAdReachTheUiAndLinksOpen()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.command("newVersion");
        Program.command("setSelfAd http://ad.example/a.png");
        Program.command("goPlayStore");
        Program.command("goFacebook");
        Console.SetOut(console);
        Assert.True(gm.uiMgr.newVersionWindow.activeSelf);
        Assert.True(gm.uiMgr.selfAd.activeSelf);
        Assert.Equal("http://ad.example/a.png", gm.uiMgr.selfAdUrl);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output.ToString());
        Assert.Contains("OpenURL https://social.example/lastgame", output.ToString());
    }
}
