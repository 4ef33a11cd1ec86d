/*
 * Provides a component check and a kill zone. Anything entering the trigger is resolved by tag:
 * the player dies, an Enemy with Warrior1 is killed through enemyDead, and any other object is
 * destroyed.
 */
using UnityEngine;

public static class hasComponent
{
    /// <summary>
    /// Reports whether GetComponent finds a T on the object. It can be called as an extension
    /// method or statically.
    /// </summary>
    public static bool HasComponent<T>(this GameObject gameObject) where T : Component
    {
        return gameObject.GetComponent<T>() != null;
    }
}

public class abismo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            CharControl ch = other.GetComponent<CharControl>();
            ch.Dead();
        }else if(other.gameObject.tag == "Enemy")
        {
            // An Enemy-tagged object without Warrior1 is left in place.
            if (hasComponent.HasComponent<Warrior1>(other.gameObject)){
                other.gameObject.GetComponent<Warrior1>().enemyDead();
            }
        }else
        {
            Destroy(other.gameObject);
        }
        
    }
}
