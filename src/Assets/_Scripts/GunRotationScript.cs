using UnityEngine;

public class GunRotationScript : MonoBehaviour
{
    Vector3 direction;
    Quaternion rotation;
    public bool P1;

    void Update()
    {
        float walkValue1;
        float walkValue2;
        if (P1)
        {
            walkValue1 = Input.GetAxis("FireHorizontal1");
            walkValue2 = Input.GetAxis("FireVertical1");
        }
        else
        {
            walkValue1 = Input.GetAxis("FireHorizontal2");
            walkValue2 = Input.GetAxis("FireVertical2");
        }
        direction = new Vector3(-walkValue1, 0, -walkValue2);
        Debug.DrawRay(transform.position, direction * 100, Color.red);
        rotation = Quaternion.LookRotation(direction, Vector3.up);

        transform.rotation = rotation;


    }
}
