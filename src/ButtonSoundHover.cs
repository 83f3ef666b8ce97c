/*
 * Plays the hover clip at 0.7 volume scale each time the pointer enters this UI element.
 * PlayOneShot lets quick repeated hovers overlap instead of restarting the clip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSoundHover : MonoBehaviour , IPointerEnterHandler
{
    public AudioSource audioSource;
    public AudioClip hoverButtonSound;


    public void OnPointerEnter(PointerEventData eventData)
    {
        audioSource.PlayOneShot(hoverButtonSound,0.7f);
    }

    
}
