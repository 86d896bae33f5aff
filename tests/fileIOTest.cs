/*
 * Each test loads the example's scene over a fresh temporary save folder, writes files through
 * gameManager's messages and reads them back by loading the scene again. It then edits or shortens
 * the saved text to check how the readers treat altered data. It also checks the letter encoding
 * helpers directly.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The save files, through the example's scene: each test loads it over a new save folder.
/// </summary>
public class fileIOTest
{
    public fileIOTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Program.load();
    }

    private static string saved(string file)
    {
        return Application.persistentDataPath + "/" + file;
    }

    // Saves through the message, then loads the scene again over the same folder.
    private static userData saveAndLoad(string message)
    {
        Program.gameMgr.SendMessage(message);
        Program.load();
        return Program.gameMgr.ud;
    }

    [Fact]
    public void playerFileRestoresProgressAndReadsAChangedValueAsMinusOne()
    {
        userData ud = Program.gameMgr.ud;
        ud.score = 1234;
        ud.coin = 5678;
        ud.selectCat = 3;
        ud = saveAndLoad("writePlayerFile");
        // Reading the player file sets prevCoin to the stored coin as well, so coin and prevCoin
        // both come back as 5678.
        Assert.Equal(new[] { 1234, 5678, 5678, 3 }, new[] { ud.score, ud.coin, ud.prevCoin, ud.selectCat });
        Assert.False(Program.gameMgr.firstPlay);
        string[] lines = File.ReadAllLines(saved("playerData.dat"));
        // Changing the last letter of the fourth line makes score read as -1, while coin, stored
        // separately, still loads as 5678.
        lines[3] = lines[3].Substring(0, lines[3].Length - 1) + "J";
        File.WriteAllLines(saved("playerData.dat"), lines);
        Program.load();
        Assert.Equal(-1, Program.gameMgr.ud.score);
        Assert.Equal(5678, Program.gameMgr.ud.coin);
    }

    [Fact]
    public void itemFileRestoresItemsAndAShortFileLeavesTheRest()
    {
        Program.gameMgr.ud.item[1] = true;
        Program.gameMgr.ud.item[19] = true;
        // This array is the userData of the scene that was just loaded, so the edits below reach
        // the live data.
        bool[] item = saveAndLoad("writeItemFile").item;
        for (int index = 0; index < item.Length; index++)
            Assert.Equal(index == 1 || index == 19, item[index]);
        // Header and the first three items only.
        File.WriteAllLines(saved("itemData.dat"), File.ReadAllLines(saved("itemData.dat"))[..6]);
        item[1] = false;
        item[10] = true;
        // With only three items in the file, item 1 is read as true again, while items 10 and 19
        // keep their values in memory.
        Program.gameMgr.SendMessage("readItemFile");
        Assert.True(item[1]);
        Assert.True(item[10]);
        Assert.True(item[19]);
    }

    [Fact]
    public void settingFileRestoresAndAppliesSettings()
    {
        userData ud = Program.gameMgr.ud;
        ud.lang = 1;
        ud.sound = 0;
        ud.bgm = 0;
        ud = saveAndLoad("writeSettingFile");
        Assert.Equal(new[] { 1, 0, 0 }, new[] { ud.lang, ud.sound, ud.bgm });
        settingManager settingMgr = Program.gameMgr.GetComponent<settingManager>();
        Assert.Equal(0f, settingMgr.soundSource.volume);
        Assert.Equal(0f, settingMgr.bgmSource.volume);
        // Language 1 moves the texture down half its height.
        Assert.Equal(new Vector2(0f, -0.5f), settingMgr.uiTextMat.mainTextureOffset);
    }

    [Fact]
    public void valueEncodingRoundTrips()
    {
        fileIO io = Program.gameMgr.GetComponent<fileIO>();
        // A fixed output for one value and key pins the encoding itself, which a round trip alone
        // would not catch.
        Assert.Equal("CJEC", io.inputStr(41, 7));
        foreach (int key in new[] { 1, 51 })
            foreach (int v in new[] { 0, 9, 99999 })
                Assert.Equal(v, io.outputStr(io.inputStr(v, key), key));
        Assert.Equal(6, io.getKeyV(12));
    }
}
