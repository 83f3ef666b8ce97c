/*
 * The same projectile behaviour with a longer default lifetime of 7 seconds: constant forward
 * velocity, removed by its timer or by a trigger on layer 9, 14 or 15.
 */
using UnityEngine;

public class MegaBullet : MonoBehaviour
{

    public Rigidbody m_rigidbody;
    public float speed = 2;
    public GameObject ptexplosion;
    public float timeToDestroy = 7f;

    // Start is called before the first frame update
    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody>();
        Invoke("DestroyBullet", timeToDestroy);
    }

    // Update is called once per frame
    void Update()
    {
        // Because velocity is overwritten every frame, physics impulses cannot bend the path.
        m_rigidbody.velocity = transform.forward * speed;
    }

    void DestroyBullet()
    {
        // The explosion is detached first so that destroying the bullet does not take it along.
        ptexplosion.transform.parent = null;
        ptexplosion.SetActive(true);
        Destroy(this.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 9 || other.gameObject.layer == 14 || other.gameObject.layer == 15)
        {
            DestroyBullet();
        }
    }
}
