using System;

/// <summary>
/// The game's scenes; opening comes first, as the default scene that gameManager.Start counts on.
/// </summary>
[Serializable]
public enum sceneTypes
{
    opening,
    intro,
    rankingBoard,
    selectCat,
    play,
    score,
    setting
}
