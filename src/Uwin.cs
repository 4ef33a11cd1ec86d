using UnityEngine;
using UnityEngine.SceneManagement;

public class Uwin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
    }
	
	// Update is called once per frame
	void Update () {
		
    }

    /// <summary>
    /// Hiding the game camera and showing the cursor before loading "win" lets the win screen take
    /// input.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "Player")
        {
            Camera camera = FindObjectOfType<CameraController>().GetComponent<Camera>();
            camera.enabled = false;
            Cursor.visible = true;
            SceneManager.LoadScene("win");
        }
    }

}
