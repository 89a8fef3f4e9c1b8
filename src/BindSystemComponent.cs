using UnityEngine;

/// <summary>
/// Marks the components of its GameObject, and the GameObject itself where asked, for
/// BindContainer to cache under Id or, without one, under the object's name.
/// </summary>
public class BindSystemComponent : MonoBehaviour
{
    public string Id;
    public bool Bind = true;
    public Component[] _components = new Component[0];
    public bool _gameObject;
}
