/*
 * Trigger that tells its ZombieCtrl to attack while an object tagged Player1 is inside, and
 * records that object as the zombie's player.
 */
using UnityEngine;

public class AttackZone : MonoBehaviour
{

    public ZombieCtrl zombieCtrl;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player1")
        {
            zombieCtrl.isAttacking = true;
            zombieCtrl.player = col.gameObject;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player1")
        {
            // Leaving clears only isAttacking; the player reference stays set.
            zombieCtrl.isAttacking = false;
        }
    }




}
