/*
 * Heals the PlayerCtrl on a layer 11 collider by healthUp on touch, then removes the kit.
 */
using UnityEngine;

public class Kit : MonoBehaviour {

    private float healthUp = 30;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 11)
        {
            PlayerCtrl hero = other.GetComponent<PlayerCtrl>();
            hero.health += healthUp;
            Destroy(this.gameObject);
        }
    }
}
