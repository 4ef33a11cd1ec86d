/*
 * Opens doors as enemies die. Each OnEnemyDie call increments a running count. Only the counts 1,
 * 3, 5, 8 and 11 deactivate door1 to door5 in turn, each with the door sound. Example: the third
 * death opens door2, while the second and fourth open nothing. Counts above 11 do nothing.
 */
using UnityEngine;

public class doorSwtich : MonoBehaviour
{
    public GameObject door1;
    public GameObject door2;
    public GameObject door3;
    public GameObject door4;
    public GameObject door5;
    public GameObject door6;
    private int count=0;
    private SoundManager sound;
    // Start is called before the first frame update
    void Start()
    {
        // Only door1 and door2 are forced active here.
        door1.SetActive(true);
        door2.SetActive(true);
        sound = FindObjectOfType<SoundManager>();
    }

    public void OnEnemyDie(){
        count++;
        switch(count){
            case 1:
                sound.OpenDoor();
                door1.SetActive(false);
                break;
            case 3:
                sound.OpenDoor();
                door2.SetActive(false);
                break;
            case 5:
                sound.OpenDoor();
                door3.SetActive(false);
                break;
            case 8:
                sound.OpenDoor();
                door4.SetActive(false);
                break;
            case 11:
                sound.OpenDoor();
                door5.SetActive(false);
                break;
        }
    }
}
