/*
 * On enable, sets the animator's pose flag, plays the assigned clip through the AudioSource on the
 * object tagged Sound, and clears the flag half a second later. Disabling stops that source and
 * clears the flag.
 */
using UnityEngine;
/// <summary>
/// 音频控制
/// </summary>
public class AnimatorSound : MonoBehaviour
{
    public Animator anim;
    public AudioClip audioClip;
    AudioSource musicSound;
    void OnEnable()
    {
        anim.SetBool("pose", true);
        musicSound = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
        musicSound.clip = audioClip;
        musicSound.Play();
        Invoke("SetPoseFalse", 0.5f);
    }
    void SetPoseFalse()
    {
        anim.SetBool("pose", false);
    }
    void OnDisable()
    {
        if (musicSound)
        {
            musicSound.Stop();
        }
        anim.SetBool("pose", false);
    }
}
