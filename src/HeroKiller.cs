/*
 * Switches three separate box colliders on and off, with one enable and one disable method per
 * collider. Each call changes only its own collider.
 */
using UnityEngine;

public class HeroKiller : MonoBehaviour
{

    public BoxCollider col;
    public BoxCollider col2;
    public BoxCollider col3;

    public void KillAppears()
    {
        col.enabled = true;
    }
    public void KillAppears2()
    {
        col2.enabled = true;
    }
    public void KillAppears3()
    {
        col3.enabled = true;
    }

    public void KillDisappear()
    {
        col.enabled = false;
    }
    public void KillDisappear2()
    {
        col2.enabled = false;
    }
    public void KillDisappear3()
    {
        col3.enabled = false;
    }

}
