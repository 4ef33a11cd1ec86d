/*
 * Short-lived player shot. It removes itself five seconds after spawning. If it hits an object
 * tagged Enemy, it spawns the Hit effect, passes its stored damage to that object's Enemy
 * component and destroys itself. Collisions with anything else leave it flying.
 */
using UnityEngine;

public class Proyectil : MonoBehaviour
{
    public GameObject Hit;
    /// <summary>
    /// Stays 0 until SetDamage is called after Instantiate. CharControl sets it to 10.
    /// </summary>
    int proyectilDamage;

    void Start()
    {
        Invoke("selfDestroy", 5.0f);
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    void selfDestroy()
    {
        Destroy(this.gameObject);
    }

    void OnCollisionEnter(Collision collision)
	{
        if (collision.gameObject.tag == "Enemy"){
            Instantiate(Hit, this.transform.position, Quaternion.identity);
            collision.gameObject.GetComponent<Enemy>().DoDamage(proyectilDamage);
            Destroy(this.gameObject);

        }
	}

    public void SetDamage(int dmg) {
        proyectilDamage = dmg;
    }
}
