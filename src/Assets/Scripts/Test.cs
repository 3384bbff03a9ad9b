using UnityEngine;

public class Test : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        Invoke("After", 0.8f);
    }

    private void After()
    {
        transform.parent.transform.parent = null;
        GetComponent<Rigidbody>().AddExplosionForce(2000, transform.position, 100);
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
