// The start: does the host's part for the game's scripts. It lays out the scene's objects that the
// code finds by name, loads them through the player loop and runs frames, taking typed commands one
// a line and printing a status line after each.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Program
{
    public static gameManager gameMgr;
    // What the phone plugin and the UI's buttons send to the gameManager object.
    private static string[] messages = { "rewardCoin", "rewardMagnet", "newVersion", "setSelfAd", "goPlayStore", "goFacebook" };

    public static void Main(string[] args)
    {
        Directory.CreateDirectory(args[0]);
        Application.persistentDataPath = args[0];
        load();
        Console.WriteLine(status());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(command(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    private static GameObject make(string name, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        return obj;
    }

    /// <summary>
    /// Lays out the scene, loads it and runs its first frame.
    /// </summary>
    public static void load()
    {
        GameObject.all.Clear();
        // playManager comes first, so a run starts counting on the frame after gameManager set it up.
        make("playManager").AddComponent<playManager>();
        make("map");
        GameObject gameObj = make("gameManager");
        gameMgr = gameObj.AddComponent<gameManager>();
        gameObj.AddComponent<fileIO>();
        gameObj.AddComponent<userData>();
        gameObj.AddComponent<settingManager>();
        gameObj.AddComponent<androidPlugin>();
        gameMgr.debugTm = make("debugText").AddComponent<TextMesh>();
        make("cat").AddComponent<Animation>().gameObject.AddComponent<catManager>();
        Transform ui = make("uiManager").transform;
        ui.gameObject.AddComponent<uiManager>();
        make("uiSceneSelectCat", ui).AddComponent<selectCatList>();
        make("coinText", ui).AddComponent<TextMesh>();
        make("magnetWindow", ui);
        make("newVersionWindow", ui).SetActive(false);
        make("selfAd", ui).SetActive(false);
        make("newRecord", ui).SetActive(false);
        make("uiText").AddComponent<Renderer>();
        make("sound").AddComponent<AudioSource>();
        make("bgm").AddComponent<AudioSource>();
        GameObject pivot = make("mainCamPivot");
        pivot.AddComponent<targetAni>();
        make("mainCam", pivot.transform).AddComponent<targetFov>();
        Transform camTransforms = make("mainCamTransformObj").transform;
        string[] camNames = { "opening", "intro", "rankingBoard", "selectCat", "score", "setting" };
        for (int index = 0; index < camNames.Length; index++)
            make(camNames[index] + "CamTransform", camTransforms).transform.localPosition = new Vector3(index, 1f, -10f);
        GameObject intro = make("intro");
        intro.AddComponent<Animation>();
        intro.AddComponent<targetAni>();
        intro.AddComponent<introObj>();
        make("Cylinder007").AddComponent<Renderer>();
        make("Plane009").AddComponent<Renderer>();
        PlayerLoop.Load();
        PlayerLoop.Step();
    }

    /// <summary>
    /// Runs one typed command, then a frame unless it waits, and returns the status line.
    /// </summary>
    public static string command(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        if (words[0] == "wait")
        {
            PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return status();
        }
        if (words[0] == "back")
            Input.released = KeyCode.Escape;
        else if (words[0] == "scene")
            gameMgr.SendMessage("setScene", Enum.Parse<sceneTypes>(words[1]));
        else if (Array.IndexOf(messages, words[0]) >= 0)
            gameMgr.SendMessage(words[0], words.Length > 1 ? words[1] : null);
        else
            return "unknown command: " + line;
        PlayerLoop.Step();
        return status();
    }

    public static string status()
    {
        userData ud = gameMgr.ud;
        return "scene " + gameMgr.scene + " score " + ud.score + " coin " + ud.coin + " selectCat " + ud.selectCat
            + " hasMagnet " + ud.hasMagnet + " camera " + gameMgr.mainCamTargetAniScript.transform.localPosition;
    }
}
