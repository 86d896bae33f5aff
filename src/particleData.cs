/*
 * Holds state for one mesh particle: object, mesh, original and working vertices, timing, angle
 * and speed.
 */
using System;
using UnityEngine;

[Serializable]
public class particleData
{
    public GameObject obj;
    public Mesh mesh;
    public Vector3[] orgMeshVertices;
    public Vector3[] meshVertices;
    public float startTime;
    public float lifeDuration;
    public Vector3 currentAngle;
    public float speed;
}
