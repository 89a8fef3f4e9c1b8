/*
 * While a Bro-tagged object is inside this trigger, the Game's Cube and the cube's Target point at
 * it so the cube can follow. Leaving clears both.
 */
using UnityEngine;

public class CubeAre : MonoBehaviour
{
    public CubeController Cube;
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag != "Bro")
        {
            return;
        }

        FindObjectOfType<Game>().Cube = Cube;
        Cube.Target = col.gameObject;
        print("Enter");
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag != "Bro")
        {
            return;
        }

        FindObjectOfType<Game>().Cube = null;
        Cube.Target = null;
        
        print("Exit");
    }
}
