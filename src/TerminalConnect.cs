/*
 * On any collision, points the first Game found at this terminal's Laser, and clears that link
 * when a collision ends.
 */
using UnityEngine;

public class TerminalConnect : MonoBehaviour
{
    public Laser Laser;

    void OnCollisionEnter(Collision col)
    {
        FindObjectOfType<Game>().Laser = Laser;
        print("Enter");
    }

    void OnCollisionExit(Collision col)
    {
        FindObjectOfType<Game>().Laser = null;
        print("Exit");
    }
}
