using UnityEngine;

public class Warrior1 : MonoBehaviour {
    CharControl target; 
    public GameObject disparo; //La bala que dispara el enemigo
    public GameObject enemyBars;
    bool triggered = false;
    float attackTime = 0;
    Animator animator;
    GameObject hitExplotion;
    enemyLife myLifeBar;
    int currentHp;
    public int maximumHp;
    SoundManager sound;
    bool gamePaused = false;
    bool dead = false;

    public void OnPauseGame()
    {
        gamePaused = true;
    }

    public void OnResumeGame()
    {
        gamePaused = false;
    }

    // Use this for initialization
    void Start () {
        sound = FindObjectOfType<SoundManager>();
        target = FindObjectOfType<CharControl>();
        animator = GetComponent<Animator>();
        currentHp = maximumHp;
    }
	
	// Update is called once per frame
	void Update () {

        if (!triggered)
        {        
            // The enemy wakes only once the player comes within 20 units.
            float distance = Vector3.Distance(target.transform.position, transform.position);
            if (distance < 20)
            {
                SetTriggered();
            }
        } else {        
            // Unscaled time keeps counting when the time scale is zero, so the pause flag is what
            // stops firing. Since attackTime starts at 0, the first shot comes the frame after
            // triggering.
            if ((attackTime < Time.unscaledTime) && (!gamePaused))
            {
                int difficulty = 1;

                //We get the difficulty, if it does not exist, the default value is 1.
                if (PlayerPrefs.HasKey("Dificulty"))
                {
                    difficulty = PlayerPrefs.GetInt("Dificulty");
                }

                // Only the value 2 gives 3 seconds between shots; any other stored value gives 5.
                if (difficulty == 2) //Hard difficulty, shots are fired more frequently
                {
                    attackTime = Time.unscaledTime + 3;
                }
                else //Easy difficulty, shots are fired less frequently
                {
                    attackTime = Time.unscaledTime + 5;
                }

                animator.SetTrigger("Attack1Trigger");

                //Look at to player
                transform.LookAt(target.transform);

                // The shot spawns 2 units above the pivot and, after LookAt, flies at 60 units per
                // second toward the player.
                GameObject newObject = Instantiate(disparo, transform.position + new Vector3(0f, 2f, 0f), Quaternion.identity); //We recive the object to aces to the Rigidbody
                newObject.GetComponent<Rigidbody>().velocity = transform.forward * 60;
                newObject.GetComponent<Rigidbody>().AddForce(5.0f, 5.0f, 5.0f, ForceMode.Acceleration); //We set the shot speed
                sound.EnemyShot();
            }
        }
    }

    public void UpdateLifeBar(int dmg)
    {
        currentHp -= dmg;

        if (currentHp <= 0)
        {
            enemyDead();
        }
        else
        {
            sound.EnemyHit();
            myLifeBar.SetLife(currentHp, maximumHp);
        }
    }

    public void SetTriggered()
    {
        // This guard keeps each enemy to a single life bar when it is woken by distance and by
        // callers.
        if (!triggered)
        {
            GameObject auxLifeBar = Instantiate(enemyBars, Vector3.zero, Quaternion.identity);
            // Passing false keeps the bar's local layout under the canvas.
            auxLifeBar.transform.SetParent(FindObjectOfType<GameUi>().gameObject.transform, false); //Set the canvas as parent
            myLifeBar = auxLifeBar.GetComponent<enemyLife>();
            myLifeBar.setTarget(this.gameObject);
            triggered = true;
        }
        triggered = true;
    }

    public void enemyDead()
    {
        // A further hit or the kill zone can reach the enemy again before Destroy takes effect;
        // it dies, and is counted, only once.
        if (dead)
            return;
        dead = true;
        // An enemy that dies asleep, in the kill zone, has no life bar yet.
        if (myLifeBar != null)
            myLifeBar.setDestroy();
        sound.EnemyDie();

        //Indicamos a todas las instancias del juego que el enemigo ha muerto
        Object[] allObjects = FindObjectsOfType(typeof(GameObject));
        foreach (GameObject g in allObjects)
        {
            // Without DontRequireReceiver, objects lacking OnEnemyDie would log errors. This enemy
            // also receives the message, since Destroy takes effect after the frame.
            g.SendMessage("OnEnemyDie", SendMessageOptions.DontRequireReceiver);
        }
        Destroy(gameObject);
    }

    //Logic used by Animation Events
    public void FootR()
    {

    }

    public void FootL()
    {

}

public void Hit()
{
}
}
