using UnityEngine;

public class Comp : MonoBehaviour
{
    public bool Active;
    public Laser Laser;
    public BoxCollider BoxCol;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This is rewritten every frame. Active gives half the laser's start z, inactive gives the
        // full z; for example, z 8 gives 4 or 8.
        Laser.Power = (Active ? Laser.StartPos.z/2 : Laser.StartPos.z);
        BoxCol.enabled = Active;
    }
}
