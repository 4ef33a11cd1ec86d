using UnityEngine;

/// <summary>
/// Hit effect that removes itself after 2 seconds.
/// </summary>
public class HitWave : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("selfDestroy", 2.0f);
    }

    void selfDestroy()
    {
        Destroy(this.gameObject);
    }

}
