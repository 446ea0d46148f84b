using UnityEngine;

public class MoveX : MonoBehaviour
{
    public float speed;

	// Update is called once per frame
	void Update () {
        // Scaling by deltaTime makes speed units per second along local X, whatever the frame
        // rate.
        transform.Translate(new Vector3(speed, 0, 0) * Time.deltaTime);

	}
}
