using System;
using UnityEngine;

/// <summary>
/// Sits on the main camera; gameManager keeps it, and nothing calls a member of it yet.
/// </summary>
[Serializable]
public class targetFov : MonoBehaviour
{
}
