/*
 * Runs the main menu. It switches between the start and options panels, loads the game scene and
 * quits the application. It loads and saves difficulty and the music and effect volumes through
 * PlayerPrefs, using the same keys as the in-game options.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuOp : MonoBehaviour
{

    public GameObject panelInicio;
    public GameObject panelOption;
    public Slider dificultybar;
    private SoundMusic musicIni;
    bool jumpFix = false;

    private int dificulty=1;

    void Start()
    {
        panelInicio.SetActive(true);
        panelOption.SetActive(false);
        musicIni=FindObjectOfType<SoundMusic>();
        // If no difficulty is saved, 1 is written, so other scripts always find the key.
        if(PlayerPrefs.HasKey("Dificulty")) {
            dificulty=PlayerPrefs.GetInt("Dificulty");
        }else{
            PlayerPrefs.SetInt("Dificulty", dificulty);
        }
        dificultybar.value=dificulty;
    }

    public void goToOptions()
    {
        panelInicio.SetActive(false);
        panelOption.SetActive(true);
    }

    public void goToMain()
    {
        panelInicio.SetActive(true);
        panelOption.SetActive(false);
    }

    public void goToOut()
    {
        Application.Quit();
    }

    public void startGame(){
        SceneManager.LoadScene("game");
    }

    public void ChangeDificulty(Slider bar)
    {
        // The slider value is rounded before saving, so a value of 2.4 is stored as 2.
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
        // Until jumpFix is set, the first call only sets the flag. Later calls save and apply the
        // effect volume.
        if(jumpFix==true){
        PlayerPrefs.SetFloat("EffectVol", bar.value);
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.volume=bar.value;
         // The preview sound plays only when panelOption is assigned, but the volume is saved
         // either way.
         if (panelOption != null) {
            audioSource.Play();
        }   

        }else{
            jumpFix=true;
        }   
            
    }
}
