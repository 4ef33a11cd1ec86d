using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraController : MonoBehaviour {
	public GameObject cameraTarget;
  public float turnSpeed = 4.0f;
	public float rotateSpeed;
	public float offsetDistance;
	public float offsetHeight;
	public float smoothing;

  private Vector3 offset;
	private Vector3 lastPosition;
	private bool following = true;
	private float rotate;
	private Vector3 offsetX; 
	private Vector3 offsetY;
	private bool gamePaused=false;

	// Use this for initialization
	void Start() {
		// Starting offset from the target, pushed 10 units along -x and 2 up.
		offset= transform.position - cameraTarget.transform.position + new Vector3(-10, 2.0f, 0);		
	}

	 public void OnPauseGame() { gamePaused = true; }
    public void OnResumeGame() { gamePaused = false; }

	// Update is called once per frame
	void Update () {
		if(gamePaused == false){
			transform.position = cameraTarget.transform.position + offset;
			// Horizontal mouse movement turns the offset around the vertical axis, orbiting the
			// camera around the target.
			offset = Quaternion.AngleAxis(Input.GetAxis("Mouse X") * turnSpeed, Vector3.up) * offset;
    		transform.position = cameraTarget.transform.position + offset;
			transform.LookAt(cameraTarget.transform.position);
		}
	}
}
