/*
 * While an object tagged Bro is inside this trigger, Block becomes the Game's current target, and
 * it is cleared when that object leaves.
 */
using UnityEngine;

public class BrocableBlock : MonoBehaviour
{
    public GameObject Block;
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag != "Bro")
        {
            return;
        }

        FindObjectOfType<Game>().Block = Block;
        print("Enter");
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag != "Bro")
        {
            return;
        }

        FindObjectOfType<Game>().Block = null;
        
        print("Exit");
    }

}
