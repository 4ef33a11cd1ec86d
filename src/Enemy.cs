using UnityEngine;

public class Enemy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Damage reaches only Warrior1 enemies, which are also made to react to the hit.
    /// </summary>
    public void DoDamage(int dmg){
        if (hasComponent.HasComponent<Warrior1>(this.gameObject)){
            this.gameObject.GetComponent<Warrior1>().SetTriggered();
            this.gameObject.GetComponent<Warrior1>().UpdateLifeBar(dmg);
        }
    }
}
