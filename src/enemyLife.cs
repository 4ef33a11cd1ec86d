using UnityEngine;
using UnityEngine.UI;

//vida del enemigo (barra de vida)
public class enemyLife : MonoBehaviour
{
    Camera cam;
    //Target es el enemigo y isTarget si, esta en la puntería.
    GameObject target;
    bool isTarget = false;
    bool isActive = false;
    Slider bar;
    GameObject player;
    public float hpAltura = 5f;

    // Awake runs when the bar is made, before Warrior1 can call SetLife on it
    void Awake()
    {
        //Buscamos objetos de tipo camara y el componente slider
        cam = FindObjectOfType<Camera>().GetComponent<Camera>();
        bar = this.gameObject.GetComponent<Slider>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    /// <summary>
    /// Integer time in seconds; after each check it moves to the next whole second.
    /// </summary>
    int nextUpdate = 1;

    void Update()
    {
        //Una vez que llega al tiempo ejecuta un metodo
        if (Time.time >= nextUpdate)
        {
            // The distance check runs once per second even while no target is set.
            nextUpdate = Mathf.FloorToInt(Time.time) + 1;
            UpdateEverySecond();
        }

        if (isTarget && isActive) {
            //Cada segundo entra en el if
            if(Time.time >= nextUpdate)
            {
                nextUpdate = Mathf.FloorToInt(Time.time)+1;
                UpdateEverySecond();
            }
            //Ajusta la altura de la barra si así se le indica
            this.transform.position = cam.WorldToScreenPoint(target.gameObject.transform.position + new Vector3(0,hpAltura,0));
        }
    }

    public void UpdateEverySecond()
    {
        //Recibe la distancia entre dos vectores y los compara
        float dist = Vector3.Distance(player.transform.position, target.transform.position);
        //Con sus respectivas condiciones cambia la variable y la activa o la saca de la pantalla. 
        if (dist < 30)
        {
            isActive = true;
        }
        else
        {
            // Beyond 30 units the bar is moved off screen rather than hidden.
            this.transform.position = new Vector3(-100, -100, -100);
            isActive = false;
        }
    }

    //Establece el enemigo
    public void setTarget(GameObject t)
    {
        isTarget = true;
        target = t;
    }

    public void changeAltura(float newAltura)
    {
        hpAltura = newAltura;
    }
    //Cambia el valor de la vida del enemigo
    public void SetLife(int life, int max)
    {
        bar.maxValue = max;
        bar.value = life;
    }

    //Destruye el objeto
    public void setDestroy()
    {
        Destroy(this.gameObject); //let's remove the game object this script is attached to
    }

}
