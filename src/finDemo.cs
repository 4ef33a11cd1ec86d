/*
 * Plays the end scene's music at the saved MusicVol, or at 0.5 when none is saved. goToMenu
 * returns to the mainMenu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class finDemo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        float vol;

        if(PlayerPrefs.HasKey("MusicVol")) {
            vol = PlayerPrefs.GetFloat("MusicVol");
        }
        else{
            vol=.5f;
        }

        audioSource.volume=vol;
        audioSource.Play();
    }
    public void goToMenu()
    {
        SceneManager.LoadScene("mainMenu");
    }
}
