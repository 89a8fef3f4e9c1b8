/*
 * Stop ends the attack animation, then hides and forgets the Game's current Block, which it
 * expects to be set.
 */
using UnityEngine;

public class FighterController : MonoBehaviour
{
    public Animator Animator;

    public void Stop()
    {
        Debug.Log("Stop");
        Animator.SetBool("Attack", false);
        FindObjectOfType<Game>().Block.SetActive(false);
        FindObjectOfType<Game>().Block = null;
    }
}
