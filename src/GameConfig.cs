/*
 * Serializable settings carried by ScriptableGameConfig, with win defaulting to true.
 */
using System;
using UnityEngine;

[Serializable]
public class GameConfig
{
    public bool win = true;
}
