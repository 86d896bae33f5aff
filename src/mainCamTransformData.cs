/*
 * Holds one camera pose per scene; gameManager.Start fills it and sceneEvent reads from it.
 */
using System;
using UnityEngine;

[Serializable]
public class mainCamTransformData
{
    public Transform intro;
    public Transform rankingBoard;
    public Transform selectCat;
    public Transform score;
    public Transform opening;
    public Transform setting;
}
