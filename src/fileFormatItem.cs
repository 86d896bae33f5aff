using System;

/// <summary>
/// The item file as read by fileIO.readItemFile: each item's stored letters and value.
/// </summary>
[Serializable]
public class fileFormatItem
{
    public int ver;
    public int key;
    public string time;
    public string[] itemS;
    public int[] item;
}
