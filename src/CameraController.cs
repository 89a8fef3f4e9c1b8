using UnityEngine;

/// <summary>
/// Follows its target each frame: turned by the set angles, and the offset away from the target
/// along that view.
/// </summary>
public class CameraController : MonoBehaviour
{
    private Transform _target;
    private Vector3 _offset;
    private Vector3 _angles;

    public void SetTarget(Transform target)
    {
        _target = target;
    }

    public void SetSettings(Vector3 offset, Vector3 angles)
    {
        _offset = offset;
        _angles = angles;
    }

    private void LateUpdate()
    {
        transform.rotation = Quaternion.Euler(_angles);
        transform.position = _target.position - transform.rotation * _offset;
    }
}
