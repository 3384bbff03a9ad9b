using UnityEngine;

public class HelicopterFan : MonoBehaviour
{

    public bool x;
    public bool y;
    public bool z;
    public float speed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // x wins over z, and up is used when neither is set; speed is degrees per second.
        transform.RotateAround(transform.position, x ? transform.right : z ? transform.forward : transform.up, Time.deltaTime * speed);

    }
}
