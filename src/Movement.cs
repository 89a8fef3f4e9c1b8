/*
 * Turns a direction button into one physics step of movement and a partial turn toward that
 * direction's facing angle. Awake caches the Rigidbody and Transform, the setters supply both
 * speeds, and MoveTo uses them on each call, so Awake must run first. Each accepted call reports
 * the pre-step position through OnPlayerMove.
 */
using System;
using UnityEngine;
using Sources.Logic;

public class Movement : MonoBehaviour
{
    /// <summary>
    /// Receives the position from before this call's MovePosition, not the destination.
    /// </summary>
    public event Action<Vector3> OnPlayerMove;

    private Transform _myTransform;
    private Vector3 _targetRotate;
    private Vector3 _dir;
    private Rigidbody _rigidbody;
    /// <summary>
    /// Both speeds stay 0 until set, so MoveTo then moves nothing but still raises OnPlayerMove.
    /// </summary>
    private float _speedMove;
    private float _speedRotate;

    public void SetSpeedMove(float speed) 
    {
        _speedMove = speed;
    }
    
    public void SetSpeedRotate(float speed)
    {
        _speedRotate = speed;
    }

    public void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _myTransform = GetComponent<Transform>();
    }

    public void MoveTo(ButtonsHandler.Buttons currentButton)
    {
        var currentRotate = _myTransform.eulerAngles;
        switch (currentButton)
        {
            case ButtonsHandler.Buttons.Up:
                _dir = new Vector3(0f, 0f, 1f);
                _targetRotate = new Vector3(currentRotate.x, 0f, currentRotate.z);
                break;
            case ButtonsHandler.Buttons.Down:
                _dir = new Vector3(0f, 0f, -1f);
                _targetRotate = new Vector3(currentRotate.x, 180f, currentRotate.z);
                break;
            case ButtonsHandler.Buttons.Right:
                _dir = new Vector3(1f, 0f, 0f);
                _targetRotate = new Vector3(currentRotate.x, 90f, currentRotate.z);
                break;
            case ButtonsHandler.Buttons.Left:
                _dir = new Vector3(-1f, 0f, 0f);
                _targetRotate = new Vector3(currentRotate.x, 270f, currentRotate.z);
                break;
            
            case ButtonsHandler.Buttons.UpRight:
                _dir = new Vector3(1f, 0f, 1f);
                _targetRotate = new Vector3(currentRotate.x, 45f, currentRotate.z);
                break;
            case ButtonsHandler.Buttons.UpLeft:
                _dir = new Vector3(-1f, 0f, 1f);
                _targetRotate = new Vector3(currentRotate.x, 315f, currentRotate.z);
                break;
            case ButtonsHandler.Buttons.DownRight:
                _dir = new Vector3(1f, 0f, -1f);
                _targetRotate = new Vector3(currentRotate.x, 135f, currentRotate.z);
                break;
            case ButtonsHandler.Buttons.DownLeft:
                _dir = new Vector3(-1f, 0f, -1f);
                _targetRotate = new Vector3(currentRotate.x, 225f, currentRotate.z);
                break;
            
            // Use and any other unlisted button return without moving, turning or raising the
            // event.
            case ButtonsHandler.Buttons.Use:
                return;
            default:
                return;
        }

        // Turning only continues while yaw is more than 0.1 degrees off target, and each call
        // covers Time.deltaTime * _speedRotate of the remaining rotation.
        if (Math.Abs(_myTransform.eulerAngles.y - _targetRotate.y) > 0.1f)
        {
            _myTransform.rotation = Quaternion.Lerp(_myTransform.rotation, Quaternion.Euler(_targetRotate), Time.deltaTime * _speedRotate);
        }
        
        // Keeps diagonals the same length as straight moves: (1,0,1) becomes about
        // (0.707,0,0.707).
        _dir.Normalize();
        var currentPosition = _myTransform.position;

        // The step is _speedMove units per call with no time scaling, so speed per second depends
        // on how often MoveTo runs.
        _rigidbody.MovePosition(currentPosition + _dir * _speedMove);
        OnPlayerMove?.Invoke(currentPosition);
    }
}
