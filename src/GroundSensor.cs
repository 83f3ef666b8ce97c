/*
 * Reports the player's contacts on three layers to the PlayerCtrl above it. Touching layer 9 marks
 * the player grounded and parents the player to that surface, so it moves with the surface. Layer
 * 10 calls Hit(101f) and layer 12 calls Finish.
 */
using UnityEngine;

public class GroundSensor : MonoBehaviour {

	public PlayerCtrl ctrl;

    void Start()
    {
        // Replaces any Inspector value with the nearest PlayerCtrl on this object or its
        // ancestors.
        ctrl = gameObject.GetComponentInParent<PlayerCtrl>();
	}
    private const int ground = 9;
    private const int water = 10;
    private const int finish = 12;
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == ground)
        {
            ctrl.grounded = true;
            // Parents only when the surface's pivot is at or below the player's pivot.
            if (col.gameObject.transform.position.y <= ctrl.transform.position.y)
            {
                ctrl.transform.parent = col.gameObject.transform;
            }
        }
        if (col.gameObject.layer == water)
        {
            ctrl.Hit(101f);
        }
        if (col.gameObject.layer == finish)
        {
            ctrl.Finish();
        }

    }
    /// <summary>
    /// Sets grounded again on each physics step, which restores it after leaving one of two
    /// overlapping ground colliders clears it.
    /// </summary>
    public void OnTriggerStay(Collider col)
    {
        if (col.gameObject.layer == ground)
        {
            ctrl.grounded = true;
            if (col.gameObject.transform.position.y <= ctrl.transform.position.y)
            {
                ctrl.transform.parent = col.gameObject.transform;
            }
        }
    }
    public void OnTriggerExit(Collider col)
    {

        if (col.gameObject.layer == ground)
        {
            ctrl.grounded = false;
            // Clears the parent on any ground exit, even while another ground collider still
            // overlaps.
            ctrl.transform.parent = null;
        }
    }
}
