using UnityEngine;

/// <summary>
/// MonoBehaviour reachable through its static instance, which is set when it wakes.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T instance;

    public virtual void Awake()
    {
        instance = this as T;
    }
}
