/*
 * Plays the attack clip or the hit clip at 1.2 volume scale on the assigned AudioSource.
 */
using UnityEngine;

public class ZombieSounds : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip attackSound;
    public AudioClip hitSound;

    public void PlayAttackSound()
    {
        audioSource.PlayOneShot(attackSound, 1.2f);
    }

    public void PlayHitSound()
    {
        audioSource.PlayOneShot(hitSound, 1.2f);
    }
}
