using System;
using UnityEngine;

/// <summary>
/// Moves its transform from where it is to a target position, angle and scale over a given time.
/// </summary>
[Serializable]
public class targetAni : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 startAngle;
    public Vector3 startScale;
    public Vector3 targetPos;
    public Vector3 targetAngle;
    public Vector3 targetScale;
    public float startTime;
    public float duration;
    public bool moving;

    public void ani(Vector3 pos, Vector3 angle, Vector3 scale, float time)
    {
        startPos = transform.localPosition;
        startAngle = transform.localEulerAngles;
        startScale = transform.localScale;
        targetPos = pos;
        targetAngle = angle;
        targetScale = scale;
        startTime = Time.time;
        duration = time;
        moving = true;
    }

    public void Update()
    {
        if (!moving) return;
        float t = (Time.time - startTime) / duration;
        transform.localPosition = Vector3.Lerp(startPos, targetPos, t);
        transform.localEulerAngles = Vector3.Lerp(startAngle, targetAngle, t);
        transform.localScale = Vector3.Lerp(startScale, targetScale, t);
        // Lerp stops at the target once the time is up.
        if (t >= 1f)
            moving = false;
    }
}
