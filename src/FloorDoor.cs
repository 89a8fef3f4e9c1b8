/*
 * Pairs a door object with its collider so ButtonTester can toggle both together.
 */
using UnityEngine;

public class FloorDoor : MonoBehaviour
{
    public GameObject Door;
    public BoxCollider Col;
}
