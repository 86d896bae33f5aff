/*
 * Finds the Animation on its own object in Awake and passes play and cross-fade requests for named
 * clips on to it, so Awake must run before either call.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the cat's animations.
/// </summary>
[Serializable]
public class catManager : MonoBehaviour
{
    public Animation ani;

    public void aniPlay(string name)
    {
        ani.Play(name);
    }

    public void aniCrossFade(string name, float fadeTime)
    {
        ani.CrossFade(name, fadeTime);
    }

    public void Awake()
    {
        ani = GetComponent<Animation>();
    }
}
