/*
 * Chains the levels together. When a level's end fires, its EndAction clears that Game's group and
 * Picked flags, hides the level and shows the next one.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour
{
    public LevelController[] Levels;
    // Start is called before the first frame update
    void Start()
    {
        // Levels needs four entries, and the last level gets no EndAction. Each Game's EndPos must
        // be assigned by Start.
        Levels[0].Game.EndPos.EndAction = () =>
        {
            Levels[0].Game.grop.Clear();
            Levels[0].Game.Clear();
            Levels[0].gameObject.SetActive(false);
            Levels[1].gameObject.SetActive(true);
        };
        Levels[1].Game.EndPos.EndAction = () =>
        {
            Levels[1].Game.grop.Clear();
            Levels[1].Game.Clear();
            Levels[1].gameObject.SetActive(false);
            Levels[2].gameObject.SetActive(true);
        };
        Levels[2].Game.EndPos.EndAction = () =>
        {
            Levels[2].Game.grop.Clear();
            Levels[2].Game.Clear();
            Levels[2].gameObject.SetActive(false);
            Levels[3].gameObject.SetActive(true);
        };
    }
}
