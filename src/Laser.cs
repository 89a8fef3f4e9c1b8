/*
 * Draws a beam from this object along a diagonal whose length scales with Power, and sizes a box
 * collider to match each frame. Switch turns the beam off by zeroing Power, or back on to the
 * value recorded at Start, and shows the particle object only while it is on.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    
    
    public Vector3 StartPos;
    public Vector3 EndPos;
    public LineRenderer LR;
    public BoxCollider Col;
    public GameObject Perticle;
    public ParticleSystem Ps;
    public bool Rotate;

    public float Power;
    public float StartPower;
    
    // Start is called before the first frame update
    void Start()
    {
        StartPower = Power;
        Perticle.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

        StartPos = this.transform.position;
        if (!Rotate)
        {
            // For Power 4 the end sits 3.08 units lower in x and 3.2 lower in z, and Rotate flips
            // the z direction.
            EndPos = new Vector3(this.transform.position.x - Power+Power * 0.23f, this.transform.position.y, StartPos.z-Power*0.8f);
        }
        else
        {
            EndPos = new Vector3(this.transform.position.x - Power+Power * 0.23f, this.transform.position.y, StartPos.z+Power*0.8f);
        }
        
        LR.SetPositions(new[]{StartPos, EndPos});

        Col.size = new Vector3(1f,1f, Power-0.5f);
        // The center shifts by minus (size.z/2 - 0.5), so Power 4 gives size 3.5 and center -1.25.
        Col.center = new Vector3(0, 0, ((Col.size.z/2-0.5f) * (-1)));
    }

    public void Switch()
    {
        // Switch sets exactly 0, so the equality test reliably detects the off state.
        Power = (Power == 0 ? StartPower : 0);
        
        Perticle.SetActive(Power != 0);
        Ps.Play();
    }
}
