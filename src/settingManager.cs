using System;
using UnityEngine;

/// <summary>
/// Applies the settings that fileIO reads: the UI language and the effect and music volumes
/// (0 off, 1 on).
/// </summary>
[Serializable]
public class settingManager : MonoBehaviour
{
    public Material uiTextMat;
    public AudioSource soundSource;
    public AudioSource bgmSource;

    public void setLang(int lang)
    {
        // The UI text texture holds a language a row, half its height apart, as the title's two
        // halves in introObj.
        uiTextMat.mainTextureOffset = new Vector2(0f, -0.5f * lang);
    }

    public void setSoundVol(int vol)
    {
        soundSource.volume = vol;
    }

    public void setBgmVol(int vol)
    {
        bgmSource.volume = vol;
    }

    public void Awake()
    {
        uiTextMat = GameObject.Find("uiText").GetComponent<Renderer>().material;
        soundSource = GameObject.Find("sound").GetComponent<AudioSource>();
        bgmSource = GameObject.Find("bgm").GetComponent<AudioSource>();
    }
}
