/*
 * Inspector-set data for a unit: an Id, a picked flag and its Animator.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
    [SerializeField] public int Id;
    [SerializeField] public bool Picked;
    [SerializeField] public Animator Animator;

}
