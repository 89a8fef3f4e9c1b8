/*
 * Asset exposing a serialized GameConfig through config, creatable from the Configs/GameConfig
 * menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/GameConfig")]
public class ScriptableGameConfig : ScriptableObject, IConfig
{
  
    [SerializeField] private GameConfig _configuration;
    public GameConfig config{get{return _configuration;}}

}
