/*
 * Scene singleton that holds the game config asset.
 */
using UnityEngine;

public class MainConfig : SingletonBehaviour<MainConfig>
{
    public ScriptableGameConfig GameConfig;
}
