/*
 * Strike trigger on a zombie. When an object tagged Player1 enters or leaves, it switches off the
 * ZombieKiller's collider and then deals damage, 20 by default, to that object's PlayerCtrl.
 */
using UnityEngine;

public class ZombieHits : MonoBehaviour
{
    public ZombieKiller zc;
    public PlayerCtrl pc;
    public float damage = 20;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player1")
        {
            pc = other.GetComponent<PlayerCtrl>();
            zc.KillDisappear();
            pc.Hit(damage);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player1")
        {
            pc = other.GetComponent<PlayerCtrl>();
            zc.KillDisappear();
            pc.Hit(damage);
        }
    }


}
