using System;
using UnityEngine;

/// <summary>
/// The list of cats on uiSceneSelectCat.
/// </summary>
[Serializable]
public class selectCatList : MonoBehaviour
{
    public userData ud;
    public float catSpacing = 2f;

    public void alignSelectCat()
    {
        // Slides the list along x so that the selected cat stands in front.
        transform.localPosition = new Vector3(-ud.selectCat * catSpacing, 0f, 0f);
    }

    public void Awake()
    {
        ud = GameObject.Find("gameManager").GetComponent<userData>();
    }
}
