/*
 * Computes a weapon's damage once, at Start, as the Player1 hero's power divided by 5 plus
 * damageOfWeapon. For example, power 50 and weapon 10 give 20. Later changes to power are not
 * picked up.
 */
using UnityEngine;

public class DamageControl : MonoBehaviour
{
    public float damageOfWeapon;
    public float damageOfHeroMultiplier;
    public float damage;




    void Start()
    {   
        PlayerCtrl hero = GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerCtrl>();
        damageOfHeroMultiplier = hero.power / 5;
        damage = damageOfHeroMultiplier + damageOfWeapon;
    }

}
