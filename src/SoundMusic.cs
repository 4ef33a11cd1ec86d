using UnityEngine;

/// <summary>
/// Plays the music on its AudioSource at the stored music volume, 0.5 when none is stored.
/// </summary>
public class SoundMusic : MonoBehaviour
{
    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = PlayerPrefs.HasKey("MusicVol") ? PlayerPrefs.GetFloat("MusicVol") : .5f;
        audioSource.Play();
    }

    public void UpdateMusicVol(float vol)
    {
        audioSource.volume = vol;
    }
}
