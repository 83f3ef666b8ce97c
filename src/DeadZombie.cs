/*
 * Trigger that passes weapon hits to its ZombieCtrl. A collider on layer 13 must carry a
 * DamageControl, whose damage value goes to ZombieHitted.
 */
using UnityEngine;

public class DeadZombie : MonoBehaviour
{
    public ZombieCtrl zombieCtrl;
    void OnTriggerEnter(Collider other)
    {


        if (other.gameObject.layer == 13)
        {
            DamageControl dmgControl = other.GetComponent<DamageControl>();
            float dmg = dmgControl.damage;
            zombieCtrl.ZombieHitted(dmg);
        }
    }
}
