/*
 * Serializable holder pairing inspector-assigned audio clips with hidden SoundClip handles.
 */
using UnityEngine;
using EduUtils.Sound;

[System.Serializable]
public class AudioArray {
    public AudioClip[] sounds;
    [HideInInspector]
    public SoundClip[] questionsFXClips;
}
