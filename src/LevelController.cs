/*
 * Links a level's root object to its Game so LevelsController can reach it.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class LevelController : MonoBehaviour
{
	public Game Game;

}
