using UnityEngine;

/// <summary>
/// Plays the game's sounds at the global volumes that the settings set.
/// </summary>
public static class SoundManager
{
    public static float globalSoundsVolume = 1;
    public static float globalMusicVolume = 1;

    /// <summary>
    /// Plays the clip from a new object at that transform; one that doesn't loop is removed when it
    /// has ended.
    /// </summary>
    public static void PlaySound(AudioClip clip, float volume, bool loop, Transform at)
    {
        var source = new GameObject("Sound", typeof(AudioSource)).GetComponent<AudioSource>();
        source.transform.position = at.position;
        source.clip = clip;
        source.volume = volume * globalSoundsVolume;
        source.loop = loop;
        source.Play();
        if (!loop)
            Object.Destroy(source.gameObject, clip.length);
    }
}
