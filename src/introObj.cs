/*
 * Plays the title sequence as a timed coroutine. After the intro animation it shifts the
 * material's texture offset and hides the title, then moves the camera target and starts the cat's
 * run animation. It then switches the game manager's scene to intro and deactivates itself, 6.8
 * seconds in total.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class introObj : MonoBehaviour
{
    public gameManager gameMgr;
    public playManager playMgr;
    public Material objMat;
    public Renderer titleRend;
    public targetAni targetAniScript;

    public IEnumerator Start()
    {
        GetComponent<Animation>().Play("intro");
        yield return new WaitForSeconds(2.8f);
        objMat.mainTextureOffset = new Vector2(0f, -0.5f);
        titleRend.enabled = false;
        yield return new WaitForSeconds(3f);
        targetAniScript.ani(new Vector3(0.7f, -6f, -5.16f), new Vector3(-20f, 0f, 0f), new Vector3(1f, 1f, 1f), 1f);
        playMgr.catMgr.aniPlay("openingLoop");
        playMgr.catMgr.aniCrossFade("run", 0.1f);
        yield return new WaitForSeconds(0.2f);
        // gameManager.Update picks up this change on its next frame and runs the intro scene
        // event.
        gameMgr.scene = sceneTypes.intro;
        yield return new WaitForSeconds(0.8f);
        gameObject.SetActive(false);
    }

    public void Main()
    {
        gameMgr = GameObject.Find("gameManager").GetComponent<gameManager>();
        playMgr = GameObject.Find("playManager").GetComponent<playManager>();
        objMat = GameObject.Find("Cylinder007").GetComponent<Renderer>().material;
        titleRend = GameObject.Find("Plane009").GetComponent<Renderer>();
        targetAniScript = GetComponent<targetAni>();
    }
}
