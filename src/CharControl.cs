/*
 * Drives the player character. Each frame, while the player is alive and the game is not paused,
 * it reads mouse and keyboard input. Direction keys set flags on press and clear them on release,
 * and those flags move the body relative to the camera. A mouse click fires a projectile, limited
 * by a cooldown. Space jumps, and landing clears the jump state in OnCollisionEnter. Damage is
 * scaled by the saved difficulty and followed by timed invulnerability. Death blocks input until
 * revivir runs two seconds later and resets position and health.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharControl : MonoBehaviour {
	public float speed;
	public float jumpPower;
	public int startingHealth = 100;
	public int currentHealth;

	public Camera cam;
	public float walFkix;

	public Slider healthSlider;
	public Proyectil proyectil;

	private bool isGrounded =true;
	private bool jumperMode=false;
	private bool bSA_LEFT = false;
	private bool bSA_RIGHT = false;
	private bool bSA_UP = false;
	private bool bSA_DOWN = false;
	private bool bSA_JUMP = false;

	private float attackTime = 0;
	private bool bSA_ATTACK = false;
	private bool bSA_KICK = false;

	private bool attackAlter = true;
	private bool kikkerAlter = true;
	
	private bool SecondJump=false;
	private bool invulnerable=false;
	private bool gamePaused=false;
	private bool bPlayerAlive=true;
	private Transform facing;
	private Animator animator;
	private Rigidbody rb;
	private SoundManager sound;

	/// <summary>
	/// Called by name through Invoke three seconds after a non-lethal hit, which ends the grace
	/// period set in TakeDamage.
	/// </summary>
	private void BeMortal()
	{
		invulnerable = false;
	}

	public void OnPauseGame() { gamePaused = true; }
    public void OnResumeGame() { gamePaused = false; }

	/// <summary>
	/// Escape leads here. OnPauseGame is sent to every GameObject found, this one included, so
	/// gamePaused is set here too. DontRequireReceiver skips objects that lack the handler, and
	/// resuming is left to OnResumeGame callers.
	/// </summary>
	private void setPause(){
			Object[] objects = FindObjectsOfType(typeof(GameObject));
			foreach(GameObject o in objects){
					o.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
			}
	}

	// Use this for initialization
	void Start () {
		 rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
		sound = FindObjectOfType<SoundManager>();
		facing = transform;

		// Runs every animation at double speed.
		animator.speed=2;
		currentHealth=startingHealth;
		healthSlider.value = currentHealth;
		
	}
	
	/// <summary>
	/// Only latches a direction flag. Strings other than the four listed change nothing, and the
	/// flag stays set until the matching key-up in Update.
	/// </summary>
	private void run(string paraDonde)
	{
		if (paraDonde == "left")
			bSA_LEFT = true;
		if (paraDonde == "right")
			bSA_RIGHT = true;
		if (paraDonde == "up")
			bSA_UP = true;
		if (paraDonde == "down")
			bSA_DOWN = true;

	}

	// Update is called once per frame
	void Update () {
		if(bPlayerAlive && gamePaused == false){

			// The cooldown uses unscaled time, so it lasts one real second even if timeScale
			// changes. Clicks during it are dropped. Each shot switches between Action 3 and
			// Action 6.
			if(attackTime < Time.unscaledTime){
				if (Input.GetMouseButtonDown(0) && bSA_ATTACK==false)
				{
					attackTime = Time.unscaledTime + 1.0f;
					if (attackAlter)
						animator.SetInteger("Action", 3);
					else
						animator.SetInteger("Action", 6);
					attackAlter = !attackAlter;
					animator.SetTrigger("AttackTrigger");
					rb.velocity = Vector3.zero;
					// facing is set in Start, so a shot on the first frame has it too.
					Proyectil nueva = Instantiate(proyectil, (facing.localPosition + new Vector3(0.0f,2.0f,0.0f)), Quaternion.identity);
					// The shot flies along the player's forward at 30 units per second. An upward
					// impulse of 5 is added on top.
					nueva.GetComponent<Rigidbody>().velocity = transform.forward * 30;
					nueva.GetComponent<Rigidbody>().AddForce(0f, 5f, 0f, ForceMode.Impulse);
					nueva.SetDamage(10);
					sound.ShotSound();
				}
			}

			if (Input.GetKeyDown(KeyCode.Escape)){
				setPause();
			}
			
			// Because this is an else-if chain, only one key press is handled per frame. A jump
			// also needs bSA_JUMP clear and a downward raycast of unlimited length that hits some
			// collider.
			if(Input.GetKeyDown(KeyCode.A) && bSA_LEFT==false)
			{
				run("left");
			}
			else if(Input.GetKeyDown(KeyCode.D) && bSA_RIGHT==false)
			{
				run("right");
			} else if (Input.GetKeyDown(KeyCode.W) && bSA_UP == false)
			{
				run("up");
			} else if (Input.GetKeyDown(KeyCode.S) && bSA_DOWN == false)
			{
				run("down");
			} else if (Input.GetKeyDown(KeyCode.Space) && !bSA_JUMP && Physics.Raycast(transform.position,-Vector3.up))
			{
				animator.SetTrigger("JumpTrigger");
                animator.SetInteger("Jumping", 1);
				animator.SetBool("Moving", false);
				rb.velocity = Vector3.zero;
				rb.AddForce(0f, jumpPower,0f, ForceMode.Impulse);
                bSA_JUMP = true;
				sound.JumpSound();
            }


			// Clearing on key-up gives continuous movement while a key is held.
			if (Input.GetKeyUp(KeyCode.A) && bSA_LEFT == true)
				bSA_LEFT = false;
			if (Input.GetKeyUp(KeyCode.D) && bSA_RIGHT == true)
				bSA_RIGHT = false;
			if (Input.GetKeyUp(KeyCode.W) && bSA_UP == true)
				bSA_UP = false;
			if (Input.GetKeyUp(KeyCode.S) && bSA_DOWN == true)
				bSA_DOWN = false;


			// Only one direction applies per frame, in the order left, right, up, down. Moves are
			// in camera space. Up and down add half a unit of vertical motion per unit forward.
			// The Slerp factor is deltaTime*speed, for example 0.02*5 = 0.1 of the way to the
			// target rotation each frame.
			if (bSA_LEFT)
			{
				transform.position += cam.transform.TransformDirection((Vector3.left) * speed * Time.deltaTime);
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(cam.transform.TransformDirection((Vector3.left) * speed * Time.deltaTime)), Time.deltaTime*speed);
				if (!bSA_JUMP)
				    animator.SetBool("Moving", true);
				}else if (bSA_RIGHT)
			{
				transform.position += cam.transform.TransformDirection((Vector3.right) * speed * Time.deltaTime);
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(cam.transform.TransformDirection((Vector3.right) * speed * Time.deltaTime)), Time.deltaTime*speed);
				if (!bSA_JUMP)
				    animator.SetBool("Moving", true);
				} else if (bSA_UP)
			{
				transform.position += cam.transform.TransformDirection((new Vector3(0f, 0.5f, 1f))* speed * Time.deltaTime);
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(cam.transform.TransformDirection((new Vector3(0f, 1f, 1.5f)) * speed * Time.deltaTime)), Time.deltaTime*speed);
				if (!bSA_JUMP)
				    animator.SetBool("Moving", true);
				} else if (bSA_DOWN)
			{
				transform.position += cam.transform.TransformDirection((new Vector3(0f, -0.5f, -1f)) * speed * Time.deltaTime);
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(cam.transform.TransformDirection((new Vector3(0f, -1f, -1.5f)) * speed * Time.deltaTime)), Time.deltaTime*speed);
				if (!bSA_JUMP)
				    animator.SetBool("Moving", true);
				}
			else
			{
			    animator.SetBool("Moving", false);
			}
			// facing holds the same transform reference that was assigned in Start.
			facing = transform;
		}
	}
	void OnCollisionEnter(Collision collision)
	{
		// Landing counts only on a LandArea-tagged collider while a jump is active and ground is
		// found below. Velocity is zeroed on every collision either way.
		if (collision.gameObject.tag == "LandArea" && bSA_JUMP==true && Physics.Raycast(transform.position, -Vector3.up))
		{
			animator.SetInteger("Jumping", 0);
			bSA_JUMP=false;
			sound.LandSound();
		}
		rb.velocity = Vector3.zero;
	}

	/// <summary>
	/// Invoked two seconds after Dead. It restores full health at a fixed world position and
	/// re-enables input and damage.
	/// </summary>
	void revivir(){
		animator.SetInteger("Action", 1);
		animator.SetTrigger("ReviveTrigger");
		rb.velocity = Vector3.zero;
		transform.position = new Vector3(132.1f,-340f, 217f);
		bPlayerAlive=true;
 		currentHealth=startingHealth;
		healthSlider.value = currentHealth;
		invulnerable = false;
	}

	/// <summary>
	/// Setting invulnerable first stops further TakeDamage during the death delay. Clearing every
	/// movement flag keeps keys held at death from driving the revived player.
	/// </summary>
	public void Dead(){
		invulnerable = true;
		sound.LoseSound();
		animator.SetInteger("Action", 1);
		animator.SetTrigger("DeathTrigger");
		animator.SetBool("Moving", false);
		Invoke("revivir", 2.0f);
		bPlayerAlive=false;
 		bSA_LEFT = false;
		bSA_RIGHT = false;
		bSA_UP = false;
		bSA_DOWN = false;
		bSA_JUMP = false;


	}
	/// <summary>
	/// Difficulty defaults to 1 when unsaved, and only value 2 changes damage. Example: a 25-point
	/// fireball on difficulty 2 becomes 75, taking health from 100 to 25. A second such hit drops
	/// it to -50 and calls Dead.
	/// </summary>
	public void TakeDamage(int amount)
	{
		if (!invulnerable)
		{
			int dificulty=1;
			if(PlayerPrefs.HasKey("Dificulty")) {
				dificulty=PlayerPrefs.GetInt("Dificulty");
			}
			if(dificulty==2) amount*=3;
			currentHealth -= amount;
			healthSlider.value = currentHealth;
			if (currentHealth<=0){
				Dead();
			}
			else{
				sound.GetHitSound();
				invulnerable = true;
				animator.SetInteger("Action", 1);
				animator.SetTrigger("GetHitTrigger");
				animator.SetBool("Moving", false);
				Invoke("BeMortal", 3.0f);
			}
		}

	}

	public void Hit()
	{
	}

	public void Shoot()
	{
	}

	public void FootR()
	{
	}

	public void FootL()
	{
	}
	public void Land()
	{
	}
    public void Jump()
    {
    }
}
