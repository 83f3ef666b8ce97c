/*
 * Adds powerUp stamina to the PlayerCtrl on a layer 11 collider on touch, then removes the pickup.
 */
using UnityEngine;

public class Power : MonoBehaviour {

    private float powerUp = 30;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 11)
        {
            PlayerCtrl hero = other.GetComponent<PlayerCtrl>();
            hero.stamina += powerUp;
            Destroy(this.gameObject);
        }
    }
}
