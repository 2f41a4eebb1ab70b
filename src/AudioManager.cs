/*
 * Plays the dice and coin sounds only while the "soundTest" flag held by MoveController is on, and
 * sets that flag from a UI slider. Start finds both AudioSources by scene object name, so objects
 * named "collider" and "soundManage" must exist before either sound method is called.
 */
using UnityEngine;
using Evvirio;
using UnityEngine.UI;
//audio manage diffrent classes 
public class AudioManager : MonoBehaviour {

    public Slider soundslider;
    public AudioSource dice_sounds;
    public AudioSource coinSound;

    void Start()
    {
        dice_sounds=GameObject.Find("collider").GetComponent<AudioSource>();
        coinSound=GameObject.Find("soundManage").GetComponent<AudioSource>();
    }
    //set sound using slider
    public void changeSlide () {
        // Only a value of exactly 1 turns sound on; any other position, such as 0.5, turns it off.
        if (soundslider.value == 1)
        {
            MoveController.SetBool("soundTest", true);
            Debug.Log("log val"+soundslider.value);
			

		}
        else
        {
            MoveController.SetBool("soundTest",false);
            Debug.Log("log val" + soundslider.value);
			
		}
    }
    public void dice_sound()
    {
         Debug.Log("audio start");
        // With the flag off, the call is a silent no-op apart from the log line above.
        if (MoveController.GetBool("soundTest"))
        {
            dice_sounds.Play();
            Debug.Log("audio play");
        }
    }
    public void coin_sound()
    {
        if (MoveController.GetBool("soundTest"))
        {
            coinSound.Play();
        }
    }
}
