using UnityEngine;

public class EnemyFireBall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("destroyMe", 10.0f);
    }

    void destroyMe()
    {
        Destroy(this.gameObject);
    }

     
    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// Each player hit deals 25 base damage, scaled in TakeDamage; the ball is only removed by the
    /// 10 second timer.
    /// </summary>
    void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Player")
        {
			//se impacta al player le da daño
            CharControl ch = collision.gameObject.GetComponent<CharControl>();
            ch.TakeDamage(25);
        }
	}
}
