/*
 * Toggles background music mute and the button sprite, and mirrors the state into Money.music so
 * that it is saved and reapplied on the next launch.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteAudio : MonoBehaviour
{

    public AudioSource bgmusic;
    public Button button;
    public Sprite muted;
    public Sprite unmuted;
    public Money money;

    public void Mute_Play()
    {
        
        // A true value of money.music means muted, matching how GameDataLoader applies it.
        if (bgmusic.mute == false)
        {
            bgmusic.mute = true;
            money.music = true;
            button.image.sprite = muted;
        }
        else
        {
            bgmusic.mute = false;
            money.music = false;
            button.image.sprite = unmuted;
        }
        
        
        
    }
}
