using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button 0 on either of the first two joysticks starts the main game.
/// </summary>
public class Continue : MonoBehaviour {

	public GameObject self;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey(KeyCode.Joystick1Button0) || Input.GetKey(KeyCode.Joystick2Button0))
        {
			SceneManager.LoadScene("MainGame");
        }
	}

	void FuckOff ()
    {
		Destroy(self);
    }
}
