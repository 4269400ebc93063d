/*
 * Forwards item deactivation to itemGeneration and plays its AudioSource only when music is on.
 */
using UnityEngine;

public class Anim : MonoBehaviour {
    void deactive()
    {
        itemGeneration.deActiveItem();
    }
    void playSound()
    {
        if (AppController.isMusic)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
