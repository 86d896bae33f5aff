using System;
using UnityEngine;

/// <summary>
/// The run: while the scene is play the cat runs and currentDistance grows; gameManager resets the
/// map and the stage for each run.
/// </summary>
[Serializable]
public class playManager : MonoBehaviour
{
    public gameManager gameMgr;
    public catManager catMgr;
    public Transform map;
    public float currentDistance;
    public float catDistance;
    public int tutorialPlayerTurn;
    public int stage;
    public float runSpeed = 10f;

    public void resetMap(float offset)
    {
        // The run goes along z, so the map starts at that offset along it.
        map.localPosition = new Vector3(0f, 0f, offset);
    }

    public void setStage(int s)
    {
        stage = s;
    }

    public void Update()
    {
        if (gameMgr.scene == sceneTypes.play)
            currentDistance = currentDistance + runSpeed * Time.deltaTime;
    }

    public void Awake()
    {
        gameMgr = GameObject.Find("gameManager").GetComponent<gameManager>();
        catMgr = GameObject.Find("cat").GetComponent<catManager>();
        map = GameObject.Find("map").transform;
    }
}
