using System;

/// <summary>
/// The player file as read by fileIO.readPlayerFile: each value with its stored letters.
/// </summary>
[Serializable]
public class fileFormatPlayer
{
    public int ver;
    public int key;
    public string time;
    public string scoreS;
    public int score;
    public string coinS;
    public int coin;
    public string selectCatS;
    public int selectCat;
}
