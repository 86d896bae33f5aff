/*
 * Looks up the player's data and its child windows once in Awake, then each method either toggles
 * one child or refreshes the coin text when gameManager passes on a scene change, a reward or a
 * plugin message. sceneChangeEvent ignores the previous scene and shows the cat list only in
 * selectCat.
 */
using System;
using UnityEngine;

/// <summary>
/// Shows the UI of each scene and the windows and marks that gameManager asks for.
/// </summary>
[Serializable]
public class uiManager : MonoBehaviour
{
    public userData ud;
    public GameObject uiSceneSelectCat;
    public TextMesh coinTm;
    public GameObject magnetWindow;
    public GameObject newVersionWindow;
    public GameObject selfAd;
    public string selfAdUrl;
    public GameObject newRecord;

    public void sceneChangeEvent(sceneTypes scene, sceneTypes prevScene)
    {
        uiSceneSelectCat.SetActive(scene == sceneTypes.selectCat);
    }

    public void rewardCoin()
    {
        // Shows ud.coin as it stands, so the coin total has to be updated first: two 2500-coin
        // rewards from zero show "5000".
        coinTm.text = ud.coin.ToString();
    }

    public void closeMagnetWindow()
    {
        magnetWindow.SetActive(false);
    }

    public void newVersion()
    {
        newVersionWindow.SetActive(true);
    }

    public void setSelfAd(string imgUrl)
    {
        // Only keeps the image address and turns the window on; nothing here loads the image.
        selfAdUrl = imgUrl;
        selfAd.SetActive(true);
    }

    public void showNewRecord(bool show)
    {
        newRecord.SetActive(show);
    }

    public void Awake()
    {
        // If no active gameManager object exists, Find gives null and this line throws, leaving
        // the window fields unset.
        ud = GameObject.Find("gameManager").GetComponent<userData>();
        // Found under uiManager, where hidden windows are found too.
        uiSceneSelectCat = transform.Find("uiSceneSelectCat").gameObject;
        coinTm = transform.Find("coinText").GetComponent<TextMesh>();
        magnetWindow = transform.Find("magnetWindow").gameObject;
        newVersionWindow = transform.Find("newVersionWindow").gameObject;
        selfAd = transform.Find("selfAd").gameObject;
        newRecord = transform.Find("newRecord").gameObject;
    }
}
