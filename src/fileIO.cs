/*
 * Saves and loads three files (player progress, owned items and settings) between the sibling
 * userData component and text files, and reports each step on the gameManager's debug text mesh.
 * The player and item files begin with a version line, a random key from 1 to 51 and a timestamp.
 * Every value after that header is encoded by inputStr with that key and decoded by outputStr. The
 * settings file stores plain integers. Start sets the file paths, so reads and writes must run
 * after it, and each write has its own busy flag so that a call made during that write is dropped.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class fileIO : MonoBehaviour
{
    public gameManager gameMgr;
    public userData ud;
    public string pathPlayerData;
    public string pathItemData;
    public string pathSettingData;
    private int itemCount = 20;
    public bool writingPlayerFile;
    public bool writingItemFile;
    public bool writingSettingFile;
    /// <summary>
    /// Digit alphabet: the character at position d stands for decimal digit d in intToApb and
    /// apbToInt, so its characters must stay distinct or decoding picks the first match.
    /// </summary>
    private string apKey = "ABCDEFGHIJ";
    /// <summary>
    /// Save directory used outside the editor; see Start.
    /// </summary>
    private string internalDataPath = "/data/data/com.StudioCALMEBEX.TheLastBanacat/files";

    public void writePlayerFile()
    {
        // Skips the save if one is already in progress; the flag is cleared even when the save
        // throws.
        if (writingPlayerFile) return;
        writingPlayerFile = true;
        try
        {
            using FileStream stream = new FileStream(pathPlayerData, FileMode.Create, FileAccess.Write);
            using StreamWriter writer = new StreamWriter(stream);
            // Random.value lies in [0,1], so round(1 + value*50) gives a key from 1 to 51; the key
            // is never 0, which the division in outputStr depends on.
            int key = Mathf.RoundToInt(1 + UnityEngine.Random.value * 50);
            // The header order (version, key, timestamp) must match the reads in readPlayerFile;
            // the key is stored in plain text so the values can be decoded later.
            writer.WriteLine("1");
            writer.WriteLine(key.ToString());
            Debug.Log("(key:" + key.ToString() + ")");
            writer.WriteLine(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // Values follow in the order score, coin, selectCat, and readPlayerFile reads them
            // back in that order.
            writer.WriteLine(inputStr(ud.score, key));
            writer.WriteLine(inputStr(ud.coin, key));
            writer.WriteLine(inputStr(ud.selectCat, key));
            writer.Close();
            stream.Close();
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n" + pathPlayerData + "\n경로에 저장 성공.(key:" + key.ToString() + ")";
        }
        finally
        {
            writingPlayerFile = false;
        }
    }

    public void writeItemFile()
    {
        if (writingItemFile) return;
        writingItemFile = true;
        try
        {
            using FileStream stream = new FileStream(pathItemData, FileMode.Create, FileAccess.Write);
            using StreamWriter writer = new StreamWriter(stream);
            int key = Mathf.RoundToInt(1 + UnityEngine.Random.value * 50);
            writer.WriteLine("1");
            writer.WriteLine(key.ToString());
            Debug.Log("(key:" + key.ToString() + ")");
            writer.WriteLine(DateTime.Now.ToString("yyyyMMddHHmmss"));
            for (int index = 0; index < ud.item.Length; index++)
            {
                // An owned item is stored as (index+1)*8 and a missing one as 0; for example, an
                // owned item at index 2 writes 24, encoded.
                if (ud.item[index])
                    writer.WriteLine(inputStr((index + 1) * 8, key));
                else
                    writer.WriteLine(inputStr(0, key));
            }
            writer.Close();
            stream.Close();
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n" + pathItemData + "\n경로에 저장 성공.";
        }
        finally
        {
            writingItemFile = false;
        }
    }

    public void writeSettingFile()
    {
        if (writingSettingFile) return;
        writingSettingFile = true;
        try
        {
            using FileStream stream = new FileStream(pathSettingData, FileMode.Create, FileAccess.Write);
            using StreamWriter writer = new StreamWriter(stream);
            // Settings are written unencoded, one integer per line, in the order readSettingFile
            // parses them.
            writer.WriteLine(ud.lang.ToString());
            writer.WriteLine(ud.sound.ToString());
            writer.WriteLine(ud.bgm.ToString());
            writer.Close();
            stream.Close();
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n" + pathSettingData + "\n경로에 저장 성공.";
        }
        finally
        {
            writingSettingFile = false;
        }
    }

    public void readPlayerFile()
    {
        if (File.Exists(pathPlayerData))
        {
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n" + Application.systemLanguage.ToString();
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n" + pathPlayerData + "\n이 있음. 불러오기 성공.";
            using FileStream stream = new FileStream(pathPlayerData, FileMode.Open, FileAccess.Read);
            using StreamReader reader = new StreamReader(stream);
            fileFormatPlayer data = new fileFormatPlayer();
            // Missing or non-numeric header lines make int.Parse throw and abort the load; the
            // stream is still closed.
            data.ver = int.Parse(reader.ReadLine());
            data.key = int.Parse(reader.ReadLine());
            data.time = reader.ReadLine();
            data.scoreS = reader.ReadLine();
            data.score = outputStr(data.scoreS, data.key);
            data.coinS = reader.ReadLine();
            data.coin = outputStr(data.coinS, data.key);
            data.selectCatS = reader.ReadLine();
            data.selectCat = outputStr(data.selectCatS, data.key);
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n버전 : " + data.ver.ToString();
            gameMgr.debugTm.text = gameMgr.debugTm.text + "  키값 : " + data.key.ToString();
            gameMgr.debugTm.text = gameMgr.debugTm.text + "  저장시간 : " + data.time;
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n점수 : " + data.score.ToString() + " ( " + data.scoreS + " )";
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n코인 : " + data.coin.ToString() + " ( " + data.coinS + " )";
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n선택냥 : " + data.selectCat.ToString() + " ( " + data.selectCatS + " )";
            reader.Close();
            stream.Close();
            ud.score = data.score;
            ud.coin = data.coin;
            // prevCoin is reset to the loaded coin value, so the two start equal after a load.
            ud.prevCoin = ud.coin;
            ud.selectCat = data.selectCat;
        }
        else
        {
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n" + pathPlayerData + "\n이 없음. 첫 플레이.";
            // No player file means a first play; setScene reads this flag to send the player into
            // the tutorial.
            gameMgr.firstPlay = true;
        }
    }

    public void readItemFile()
    {
        if (File.Exists(pathItemData))
        {
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n" + pathItemData + "\n이 있음. 불러오기 성공.";
            using FileStream stream = new FileStream(pathItemData, FileMode.Open, FileAccess.Read);
            using StreamReader reader = new StreamReader(stream);
            fileFormatItem data = new fileFormatItem();
            data.ver = int.Parse(reader.ReadLine());
            data.key = int.Parse(reader.ReadLine());
            data.time = reader.ReadLine();
            // Buffers are sized from ud.item, so any item lines beyond that count are never read.
            data.itemS = new string[ud.item.Length];
            data.item = new int[ud.item.Length];
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n버전 : " + data.ver.ToString();
            gameMgr.debugTm.text = gameMgr.debugTm.text + "  키값 : " + data.key.ToString();
            gameMgr.debugTm.text = gameMgr.debugTm.text + "  저장시간 : " + data.time;
            for (int index = 0; index < ud.item.Length; index++)
            {
                // A shorter file stops reading early and leaves the remaining ud.item entries
                // unchanged.
                if (!reader.EndOfStream)
                {
                    data.itemS[index] = reader.ReadLine();
                    data.item[index] = outputStr(data.itemS[index], data.key);
                    // An item counts as owned only if it decodes to exactly its marker: index 0
                    // needs 8, and 0 or a failed length check (-1) gives false.
                    ud.item[index] = data.item[index] == (index + 1) * 8;
                }
            }
            reader.Close();
            stream.Close();
        }
        else
        {
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n" + pathItemData + "\n이 없음. 첫 플레이.";
        }
    }

    public void readSettingFile()
    {
        if (File.Exists(pathSettingData))
        {
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n" + pathSettingData + "\n이 있음. 불러오기 성공.";
            using FileStream stream = new FileStream(pathSettingData, FileMode.Open, FileAccess.Read);
            using StreamReader reader = new StreamReader(stream);
            ud.lang = int.Parse(reader.ReadLine());
            ud.sound = int.Parse(reader.ReadLine());
            ud.bgm = int.Parse(reader.ReadLine());
            // The loaded values are sent through SendMessage to whichever components on this
            // GameObject handle setLang, setSoundVol and setBgmVol.
            gameObject.SendMessage("setLang", ud.lang);
            gameObject.SendMessage("setSoundVol", ud.sound);
            gameObject.SendMessage("setBgmVol", ud.bgm);
            reader.Close();
            stream.Close();
        }
        else
        {
            gameMgr.debugTm.text = gameMgr.debugTm.text + "\n" + pathSettingData + "\n이 없음.";
        }
    }

    public string intToApb(int v)
    {
        // Each decimal digit d of v becomes the character at position d of apKey, so the result
        // has one character per digit; for example, 305 becomes the characters at positions 3, 0
        // and 5.
        string digits = v.ToString();
        string result = string.Empty;
        for (int index = 0; index < digits.Length; index++)
            result = result + apKey.Substring(int.Parse(digits.Substring(index, 1)), 1);
        return result;
    }

    public int apbToInt(string str)
    {
        // Reverses intToApb: it appends each character's index in apKey as a digit and then parses
        // the digit string.
        string digits = string.Empty;
        for (int index = 0; index < str.Length; index++)
            digits = digits + apKey.IndexOf(str.Substring(index, 1)).ToString();
        return int.Parse(digits);
    }

    public int getKeyV(int key)
    {
        // Keeps the last two decimal digits of key*8+10, which has at least two digits for any key
        // of 1 or more; key 12 gives 106, then "06", then 6, and key 5 gives 50.
        string value = (key * 8 + 10).ToString();
        return int.Parse(value.Substring(value.Length - 2, 2));
    }

    public string inputStr(int v, int key)
    {
        // Shifting v by one makes a stored 0 encode as key rather than 0. The output is the digits
        // of v*key followed by one character for the digit count of v; for example, v=99 and key=3
        // make v 100, so 300 gives three characters and the count 3 gives one more.
        v++;
        return intToApb(v * key) + intToApb(v.ToString().Length);
    }

    public int outputStr(string s, int key)
    {
        // The last character is the digit count written by inputStr, and everything before it is
        // v*key. With key 3 and the characters for 300 followed by 3, 300/3 = 100 has 3 digits, so
        // 99 is returned; a count mismatch returns -1.
        int encoded = apbToInt(s.Substring(0, s.Length - 1));
        int length = apbToInt(s.Substring(s.Length - 1, 1));
        int value = encoded / key;
        return value.ToString().Length != length ? -1 : value - 1;
    }

    public void Start()
    {
        // Outside the editor the files go to the fixed internal directory; in the editor they go
        // under persistentDataPath.
        if (!Application.isEditor)
        {
            pathPlayerData = internalDataPath + "/playerData.dat";
            pathItemData = internalDataPath + "/itemData.dat";
            pathSettingData = internalDataPath + "/settingData.dat";
        }
        else
        {
            pathPlayerData = Application.persistentDataPath + "/playerData.dat";
            pathItemData = Application.persistentDataPath + "/itemData.dat";
            pathSettingData = Application.persistentDataPath + "/settingData.dat";
        }
    }

    public void Main()
    {
        // Finds the gameManager and userData that the read and write methods use; both must be on
        // this same GameObject.
        gameMgr = gameObject.GetComponent<gameManager>();
        ud = gameObject.GetComponent<userData>();
    }
}
