using System;
using UnityEngine;

/// <summary>
/// The player's progress, owned items and settings, kept on the gameManager object and saved by
/// fileIO.
/// </summary>
[Serializable]
public class userData : MonoBehaviour
{
    public int score;
    public int coin;
    public int prevCoin;
    public int selectCat;
    // One flag for each of fileIO's itemCount items.
    public bool[] item = new bool[20];
    public int lang;
    public int sound = 1;
    public int bgm = 1;
    // 0 none, 1 one use, -1 unlimited.
    public int hasMagnet;
    public bool magnetAdWatched;
    // The magnet is in use in the current run.
    public bool magnet;
}
