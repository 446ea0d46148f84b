using UnityEngine;

public class DestroyOnLoad : MonoBehaviour {

    public float TimeToDie;
	// Use this for initialization
	void Start () {
        // Destroys this object TimeToDie seconds after Start; zero removes it at the end of this
        // frame.
        Destroy(gameObject, TimeToDie);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
