/*
 * Eases the object toward Target while Follow is set, closing deltaTime times smooth of the gap
 * each frame.
 */
using UnityEngine;

public class CubeController : MonoBehaviour
{
    public GameObject Target;
    public float smooth = 3.0f;
    public bool Follow;

    // Update is called once per frame
    void Update()
    {
        if (Follow && Target)
        {
            transform.position = Vector3.Lerp(transform.position, Target.transform.position, Time.deltaTime * smooth);
        }
        
    }
}
