using UnityEngine;

public class asteroidrotate : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Only the Z spin is scaled by frame time; X and Y turn a fixed amount each frame.
        transform.Rotate(0.5f, 1f, 3f * Time.deltaTime);

    }
}
