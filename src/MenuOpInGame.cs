/*
 * Controls the in-game options panel. The panel shows when OnPauseGame is broadcast and hides when
 * setResume broadcasts OnResumeGame to every GameObject. Difficulty and volumes are stored in
 * PlayerPrefs under the same keys the player and menu scripts read. The sliders apply those values
 * to the SoundMusic and SoundManager found in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuOpInGame : MonoBehaviour
{
    public GameObject panelOption;
    public Slider dificultybar;
    private SoundMusic musicIni;
    /// <summary>
    /// While false, the first ChangeVolumeEffect call only sets this flag, so that call changes no
    /// volume and plays no sound.
    /// </summary>
    bool jumpFix = false;

    private int dificulty=1;

    public void OnPauseGame() {
        panelOption.SetActive(true);
    }
    public void OnResumeGame() {
        panelOption.SetActive(false);
    }

     public void setResume(){
			Object[] objects = FindObjectsOfType(typeof(GameObject));
			foreach(GameObject o in objects){
					o.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
			}
	}

    void Start()
    {
        panelOption.SetActive(false);
        musicIni=FindObjectOfType<SoundMusic>();
        // Writing the default 1 when no value is stored means later PlayerPrefs reads find a key.
        if(PlayerPrefs.HasKey("Dificulty")) {
            dificulty=PlayerPrefs.GetInt("Dificulty");
        }else{
            PlayerPrefs.SetInt("Dificulty", dificulty);
        }
        dificultybar.value=dificulty;
    }

    public void startScreen()
    {
        SceneManager.LoadScene("mainMenu");
    }

    public void ChangeDificulty(Slider bar)
    {
        // Rounds the slider value, for example 1.6 becomes 2, the value TakeDamage triples damage
        // on.
        dificulty=Mathf.RoundToInt(bar.value);
        PlayerPrefs.SetInt("Dificulty", dificulty);
    }

    public void ChangeVolumeMusic(Slider bar)
    {
        musicIni=FindObjectOfType<SoundMusic>();
        PlayerPrefs.SetFloat("MusicVol", bar.value);
        musicIni.UpdateMusicVol(bar.value);
    }

    public void ChangeVolumeEffect(Slider bar)
    {
       // After the first call, this saves the effect volume, plays a preview at the new level and
       // passes it to the SoundManager.
       if(jumpFix==true){
        PlayerPrefs.SetFloat("EffectVol", bar.value);
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.volume=bar.value;
        audioSource.Play();
        SoundManager effects= FindObjectOfType<SoundManager>();
        effects.SetVolume(bar.value);
        }else{
            jumpFix=true;
        }
    }


}
