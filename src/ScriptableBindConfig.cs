/*
 * Asset wrapping a BindConfig, through which BindContainer stores and reads its lookups.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/Binds")]
public class ScriptableBindConfig : ScriptableObject
{
  
    [SerializeField] private BindConfig _configuration;
    public BindConfig configuration{get{return _configuration;}}

}
