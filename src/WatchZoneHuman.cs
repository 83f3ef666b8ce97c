/*
 * Trigger component that holds a PlayerCtrl reference and tests entering colliders for the Zombie
 * tag.
 */
using UnityEngine;

public class WatchZoneHuman : MonoBehaviour
{
    public PlayerCtrl playerCtrl;


    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Zombie")
        {
        }
    }

}
