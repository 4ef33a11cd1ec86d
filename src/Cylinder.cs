/*
 * Starts spinning a nearby object once the player comes close. Start finds the CharControl. Each
 * frame until triggered, the distance to the player is checked against 40 units. From then on, the
 * object rotates 50 degrees per second about the up axis. SetTriggered can also start it from
 * outside, and repeated calls change nothing.
 */
using UnityEngine;

public class Cylinder : MonoBehaviour
{
    private bool triggered = false;
    private CharControl target;
    // Start is called before the first frame update
    void Start()
    {
        target = FindObjectOfType<CharControl>();
    }

    // Update is called once per frame
    void Update()
    {
        if (triggered==false)
        {
            float dist = Vector3.Distance(target.transform.position, transform.position);
            if (dist <40)
            {
                SetTriggered();
            }
        }
        else
        {
            // Scaling by deltaTime keeps the spin rate per second independent of frame rate.
            transform.Rotate(Vector3.up*50*Time.deltaTime);
        }
    }

    public void SetTriggered()
    {
        if (!triggered)
        {
            triggered = true;
            
        }
        triggered = true;
    }
}
