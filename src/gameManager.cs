/*
 * Runs the central scene state machine. Other scripts change scene, either directly or through
 * setScene, and Update notices the change on the next frame. sceneEvent then moves the camera
 * pivot to that scene's stored pose, prepares the play manager, and sends save, load and banner
 * messages to this GameObject. Finally it passes the new and previous scene to uiManager. The
 * class also applies ad rewards to userData, opens external pages, and maps the Escape key to
 * scene changes for each scene.
 */
using System;
using UnityEngine;

[Serializable]
public class gameManager : MonoBehaviour
{
    public gameManager gameMgr;
    public playManager playMgr;
    public uiManager uiMgr;
    public userData ud;
    public targetAni mainCamTargetAniScript;
    public targetFov mainCamTargetFovScript;
    public sceneTypes scene;
    public sceneTypes prevScene;
    private Transform tempTransform;
    public Transform mainCamTransform;
    public mainCamTransformData mainCamTransforms;
    public bool tutorial;
    public bool magnetDemo;
    public TextMesh debugTm;
    public bool firstPlay;
    public int interstitialADCount;

    public void Awake()
    {
        gameMgr = GameObject.Find("gameManager").GetComponent<gameManager>();
        playMgr = GameObject.Find("playManager").GetComponent<playManager>();
        uiMgr = GameObject.Find("uiManager").GetComponent<uiManager>();
        ud = gameObject.GetComponent<userData>();
        mainCamTargetAniScript = GameObject.Find("mainCamPivot").GetComponent<targetAni>();
        mainCamTargetFovScript = GameObject.Find("mainCam").GetComponent<targetFov>();
    }

    public void rewardCoin()
    {
        ud.coin = ud.coin + 2500;
        uiMgr.SendMessage("rewardCoin");
    }

    public void rewardMagnet()
    {
        // hasMagnet 1 marks a single-run magnet that the score scene consumes; -1, set by
        // activeInfinityMagnet, is kept there.
        ud.hasMagnet = 1;
        ud.magnetAdWatched = true;
        uiMgr.SendMessage("closeMagnetWindow");
    }

    public void activeInfinityMagnet()
    {
        debugTm.text = debugTm.text + "\n무제한 자석 활성.";
        ud.hasMagnet = -1;
    }

    public void newVersion()
    {
        uiMgr.SendMessage("newVersion");
    }

    public void setSelfAd(string imgUrl)
    {
        uiMgr.SendMessage("setSelfAd", imgUrl);
    }

    public void goPlayStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.StudioCALMEBEX.TheLastBanacat");
    }

    public void goFacebook()
    {
        Application.OpenURL("https://social.example/lastgame");
    }

    public void sceneEvent()
    {
        switch (scene)
        {
            case sceneTypes.opening:
                tempTransform = mainCamTransforms.opening;
                // Opening loads the player, item and setting files and then sends login, all as
                // messages to components on this GameObject.
                mainCamTargetAniScript.ani(tempTransform.localPosition, tempTransform.localEulerAngles, transform.localScale, 0.01f);
                gameObject.SendMessage("readPlayerFile");
                gameObject.SendMessage("readItemFile");
                gameObject.SendMessage("readSettingFile");
                gameObject.SendMessage("login");
                break;
            case sceneTypes.intro:
                tempTransform = mainCamTransforms.intro;
                mainCamTargetAniScript.ani(tempTransform.localPosition, tempTransform.localEulerAngles, transform.localScale, 1f);
                playMgr.currentDistance = 0;
                playMgr.resetMap(0f);
                playMgr.setStage(0);
                // Returning from cat selection realigns the cat selection UI.
                if (prevScene == sceneTypes.selectCat)
                    uiMgr.uiSceneSelectCat.SendMessage("alignSelectCat");
                gameObject.SendMessage("bannerHide");
                break;
            case sceneTypes.rankingBoard:
                tempTransform = mainCamTransforms.rankingBoard;
                mainCamTargetAniScript.ani(tempTransform.localPosition, tempTransform.localEulerAngles, transform.localScale, 1f);
                break;
            case sceneTypes.selectCat:
                tempTransform = mainCamTransforms.selectCat;
                mainCamTargetAniScript.ani(tempTransform.localPosition, tempTransform.localEulerAngles, transform.localScale, 1f);
                playMgr.currentDistance = 0;
                gameObject.SendMessage("bannerShow");
                break;
            case sceneTypes.play:
                // Normal play continues from catDistance with the map reset to -45, while the
                // tutorial and the magnet demo start at distance 0 with the map at -65.
                playMgr.currentDistance = playMgr.catDistance;
                if (tutorial)
                {
                    playMgr.resetMap(-65f);
                    playMgr.tutorialPlayerTurn = 0;
                    playMgr.currentDistance = 0;
                }
                else if (magnetDemo)
                {
                    playMgr.resetMap(-65f);
                    playMgr.currentDistance = 0;
                }
                else
                {
                    playMgr.resetMap(-45f);
                }
                playMgr.setStage(0);
                debugTm.text = string.Empty;
                // Player data is saved on every entry to play.
                gameObject.SendMessage("writePlayerFile");
                gameObject.SendMessage("bannerHide");
                break;
            case sceneTypes.score:
                tempTransform = mainCamTransforms.score;
                mainCamTargetAniScript.ani(tempTransform.localPosition, tempTransform.localEulerAngles, transform.localScale, 1f);
                // The score is distance*10, and it replaces the best score and is posted only when
                // strictly higher; a distance of 12.5 gives 125, which is posted only if ud.score
                // is below 125.
                if (playMgr.currentDistance * 10 > ud.score)
                {
                    ud.score = (int)(playMgr.currentDistance * 10);
                    debugTm.text = debugTm.text + "\nGPG 점수전송.";
                    gameObject.SendMessage("postScore", ud.score);
                    uiMgr.SendMessage("showNewRecord", true);
                }
                else
                {
                    uiMgr.SendMessage("showNewRecord", false);
                }
                // A single-run magnet is consumed after the run; an unlimited one (hasMagnet -1)
                // stays.
                if (ud.magnet && ud.hasMagnet == 1)
                {
                    ud.hasMagnet = 0;
                    ud.magnet = false;
                }
                gameObject.SendMessage("writePlayerFile");
                gameObject.SendMessage("bannerShow");
                break;
            case sceneTypes.setting:
                tempTransform = mainCamTransforms.setting;
                mainCamTargetAniScript.ani(tempTransform.localPosition, tempTransform.localEulerAngles, transform.localScale, 1f);
                break;
        }
        // Runs for every scene, including scenes without a case, while prevScene still holds the
        // old scene, because Update updates it only after this call.
        uiMgr.sceneChangeEvent(scene, prevScene);
        Debug.Log(scene);
    }

    public void setScene(sceneTypes s)
    {
        scene = s;
        // On a first play, choosing cat selection sends the player into the tutorial in the play
        // scene instead.
        if (scene == sceneTypes.selectCat && firstPlay)
            setSceneTutorial();
    }

    public void setSceneTutorial()
    {
        tutorial = true;
        scene = sceneTypes.play;
    }

    public void Start()
    {
        // Starting prevScene at play makes the first Update fire sceneEvent for any other initial
        // scene.
        prevScene = sceneTypes.play;
        mainCamTransform = GameObject.Find("mainCamTransformObj").transform;
        mainCamTransforms = new mainCamTransformData();
        mainCamTransforms.opening = mainCamTransform.Find("openingCamTransform");
        mainCamTransforms.intro = mainCamTransform.Find("introCamTransform");
        mainCamTransforms.rankingBoard = mainCamTransform.Find("rankingBoardCamTransform");
        mainCamTransforms.selectCat = mainCamTransform.Find("selectCatCamTransform");
        mainCamTransforms.score = mainCamTransform.Find("scoreCamTransform");
        mainCamTransforms.setting = mainCamTransform.Find("settingCamTransform");
    }

    public void Update()
    {
        // Comparing against last frame's scene makes sceneEvent run once per change; if scene is
        // set twice in one frame, only the final value fires.
        if (prevScene != scene)
            sceneEvent();
        prevScene = scene;
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            switch (scene)
            {
                case sceneTypes.intro:
                    Application.Quit();
                    break;
                case sceneTypes.selectCat:
                    scene = sceneTypes.intro;
                    break;
                case sceneTypes.play:
                    // During the tutorial, Escape returns to intro only once firstPlay is false;
                    // other play runs ignore Escape.
                    if (tutorial && !firstPlay)
                        scene = sceneTypes.intro;
                    break;
                case sceneTypes.score:
                    scene = sceneTypes.intro;
                    break;
                case sceneTypes.setting:
                    // Leaving the setting scene with Escape saves the settings file first.
                    gameObject.SendMessage("writeSettingFile");
                    scene = sceneTypes.intro;
                    break;
            }
        }
    }
}
