/*
 * Trigger that marks its ZombieCtrl as watching while an object tagged Player1 is inside, and
 * stores that object as the zombie's player. The warning clip plays at 1.1 volume scale on both
 * entry and exit.
 */
using UnityEngine;

public class WatchZone : MonoBehaviour
{
    public ZombieCtrl zombieCtrl;

    public AudioSource audioSource;

    public AudioClip warningSound;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player1")
        {
            zombieCtrl.isWatchingPlayer = true;
            zombieCtrl.player = col.gameObject;
            audioSource.PlayOneShot(warningSound, 1.1f);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player1")
        {
            zombieCtrl.isWatchingPlayer = false;
            // Unlike AttackZone, leaving here also clears the player reference.
            zombieCtrl.player = null;
            audioSource.PlayOneShot(warningSound, 1.1f);
        }
    }


}
