using UnityEngine;

/// <summary>
/// Plays each sound effect on its AudioSource, at the effects volume stored by the options menus.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioClip shot;
    public AudioClip jump;
    public AudioClip land;
    public AudioClip lose;
    public AudioClip getHit;
    public AudioClip enemyShot;
    public AudioClip enemyHit;
    public AudioClip enemyDie;
    public AudioClip openDoor;
    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        SetVolume(PlayerPrefs.HasKey("EffectVol") ? PlayerPrefs.GetFloat("EffectVol") : .5f);
    }

    public void SetVolume(float vol)
    {
        audioSource.volume = vol;
    }

    public void ShotSound() { audioSource.PlayOneShot(shot); }
    public void JumpSound() { audioSource.PlayOneShot(jump); }
    public void LandSound() { audioSource.PlayOneShot(land); }
    public void LoseSound() { audioSource.PlayOneShot(lose); }
    public void GetHitSound() { audioSource.PlayOneShot(getHit); }
    public void EnemyShot() { audioSource.PlayOneShot(enemyShot); }
    public void EnemyHit() { audioSource.PlayOneShot(enemyHit); }
    public void EnemyDie() { audioSource.PlayOneShot(enemyDie); }
    public void OpenDoor() { audioSource.PlayOneShot(openDoor); }
}
