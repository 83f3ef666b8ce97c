/*
 * Marks a layer 11 collider's PlayerCtrl as inside this trigger while it stays, and clears the
 * flag when it leaves.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ControlsZone : MonoBehaviour {
    public PlayerCtrl pc;
    public void OnTriggerStay(Collider col)
    {
        if (col.gameObject.layer == 11)
        {
            pc = col.gameObject.GetComponent<PlayerCtrl>();
            // This runs on every physics step the collider stays inside, not only on entry.
            pc.isInControlsZone = true;
        }
    }
    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.layer == 11)
        {
            pc = col.gameObject.GetComponent<PlayerCtrl>();
            pc.isInControlsZone = false;
        }
    }
}
