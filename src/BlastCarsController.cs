using DG.Tweening;
using UnityEngine;

public class BlastCarsController : MonoBehaviour
{
    public GameObject blast;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision col)
    {
        if(col.collider.tag == "Bullet")
        {
            var clone = Instantiate(blast, transform.position, transform.rotation);
            Destroy(clone, 2f);
            transform.gameObject.AddComponent<Rigidbody>();
            transform.GetComponent<Rigidbody>().AddForce(transform.up * .1f);
        }
    }
}
