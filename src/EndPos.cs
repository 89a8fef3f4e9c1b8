/*
 * Any collision records whether the Game's group is full, and while End holds, EndAction runs each
 * frame.
 */
using UnityEngine;

public class EndPos : MonoBehaviour
{
    public bool End ;
    public System.Action EndAction;
    public Game Game;
    private void OnCollisionEnter(Collision col)
    {
        End = Game.grop.Full;
    }

    private void Update()
    {
        if(End)
            EndAction.Invoke();
    }
}
