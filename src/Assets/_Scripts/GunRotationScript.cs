/*
 * Points this object each frame along the aim stick of player 1 or player 2, chosen by P1, with
 * both axes negated in the same way as the bullet direction in PlayerScript and LaserScript.
 */
using UnityEngine;

public class GunRotationScript : MonoBehaviour
{
    Vector3 direction;
    Quaternion rotation;
    public bool P1;

    void Update()
    {
        float aimHorizontal;
        float aimVertical;
        if (P1)
        {
            aimHorizontal = Input.GetAxis("FireHorizontal1");
            aimVertical = Input.GetAxis("FireVertical1");
        }
        else
        {
            aimHorizontal = Input.GetAxis("FireHorizontal2");
            aimVertical = Input.GetAxis("FireVertical2");
        }
        direction = new Vector3(-aimHorizontal, 0, -aimVertical);
        Debug.DrawRay(transform.position, direction * 100, Color.red);
        rotation = Quaternion.LookRotation(direction, Vector3.up);

        transform.rotation = rotation;


    }
}
