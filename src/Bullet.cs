/*
 * Drives a projectile forward at constant speed and removes it after timeToDestroy seconds, or
 * earlier when it enters a trigger on layer 9, 14 or 15.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{

    public Rigidbody m_rigidbody;
    public float speed = 2;
    public GameObject ptexplosion;
    public float timeToDestroy = 4f;

    // Start is called before the first frame update
    void Start()
    {
        m_rigidbody = GetComponent<Rigidbody>();
        Invoke("DestroyBullet", timeToDestroy);
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is rewritten every frame, so the path follows transform.forward whatever other
        // forces act on the body.
        m_rigidbody.velocity = transform.forward * speed;
    }

    void DestroyBullet()
    {
        // Unparenting first keeps the explosion alive when this object is destroyed on the next
        // line.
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
