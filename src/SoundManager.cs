/*
 * Plays a clip once through the AudioSource on the same GameObject.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public void PlaySe(AudioClip clip) {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
