/*
 * Turns one BoxCollider on and off. ZombieHits calls KillDisappear when a strike reaches Player1.
 */
using UnityEngine;

public class ZombieKiller : MonoBehaviour
{
    

    public BoxCollider col;

    public void KillAppears()
    {
        col.enabled = true;
    }

    public void KillDisappear()
    {
        col.enabled = false;
    }
}
