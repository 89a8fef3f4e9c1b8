/*
 * Toggles every object in Blocks on or off, tilting Krank to show the state; colliding with it
 * stores this instance in the Game's Switcher field, and leaving the collision clears that field.
 */
using UnityEngine;

public class Switcher : MonoBehaviour
{
    public GameObject Krank;
    public GameObject[] Blocks;
    public bool Active = true;
    void Start()
    {
        // Overrides any Inspector value, so the blocks always start enabled.
        Active = true;
        CheckKrank();
    }
    void CheckKrank()
    {
        foreach (GameObject Obj in Blocks)
        {
            Obj.SetActive(Active);
        }
    }

    public void Switch()
    {
        Active = !Active;
        var currentRotation = new Vector3(0, Active ? -45f : 45, 90);
        Krank.transform.localRotation = Quaternion.Euler(currentRotation);
        CheckKrank();
    }


    private void OnCollisionEnter(Collision col)
    {
        FindObjectOfType<Game>().Switcher = this;
    }
    private void OnCollisionExit(Collision col)
    {
        FindObjectOfType<Game>().Switcher = null;
    }
}
