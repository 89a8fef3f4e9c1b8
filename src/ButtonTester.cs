/*
 * Works as a pressure plate. While a collider touches it, the plate sinks, glows green and hides
 * its doors, and when contact ends it rises, turns red and restores them.
 */
using UnityEngine;

public class ButtonTester : MonoBehaviour
{
    public int Id;
    /// <summary>
    /// True while the doors are shown, which is when nothing rests on the plate.
    /// </summary>
    public bool Active;
    public Transform ButtonTransform;
    public FloorDoor[] Dors;
    public MeshRenderer Glow;
    public Material Green;
    public Material Red;
    // Start is called before the first frame update
    void Start()
    {
        Glow.material = Red;
        // Doors start shown with colliders on, matching the raised red plate.
        SetDoors(true);
    }

    private void OnCollisionStay(Collision collision)
    {
        ButtonTransform.localPosition = new Vector3(0,0,0);
        Glow.material = Green;
        Active = false;
        SetDoors(Active);
    }

    private void OnCollisionExit(Collision collision)
    {
        // This runs whenever a collider leaves. Any contact that remains sets the plate down again
        // at its next OnCollisionStay.
        ButtonTransform.localPosition = new Vector3(0,0,0.02f);
        Glow.material = Red;
        Active = true;
        SetDoors(Active);
    }

    private void SetDoors(bool status)
    {
        for (int i = 0; i < Dors.Length; i++)
        {
            Dors[i].Col.enabled = status;
            Dors[i].Door.SetActive(status);
        }
    }
}
