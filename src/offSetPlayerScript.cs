using UnityEngine;
using UnityEngine.UI;

public class offSetPlayerScript : MonoBehaviour
{
    public bool isFirstPlayer;
    public float MoveSpeed;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isFirstPlayer)
        {
            // Turns about Y at MoveSpeed degrees per second, scaled by the player's rotate axis.
            transform.Rotate(0f, MoveSpeed * Input.GetAxis("P1Rotate") * Time.deltaTime, 0f);
        }
        //P2
        if (!isFirstPlayer)
        {
            transform.Rotate(0f, MoveSpeed * Input.GetAxis("P2Rotate") * Time.deltaTime, 0f);
        }
    }
}
