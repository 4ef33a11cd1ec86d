using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Hides the cursor during play and shows it only while paused.
/// </summary>
public class GameUi : MonoBehaviour {
	// Use this for initialization
		void Start () {
			//durante el juego oculta el cursor.
			Cursor.visible = false;
		}
public void OnPauseGame() { Cursor.visible = true; }

    public void OnResumeGame() { Cursor.visible = false; }

}
