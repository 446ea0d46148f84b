/*
 * Pushes a projectile along its player's aim stick once at Start, and removes it after
 * timerInSeconds or when it touches a Wall-tagged collider.
 */
using UnityEngine;

public class LaserScript : MonoBehaviour
{
    public GameObject self;
    public float BulletForce;
    public int timerInSeconds;
    public float Force;
    Vector3 direction;
    float X;
    float Y;
    public bool P1;

    void Start()
    {
        Destroy(self, timerInSeconds);

        // PlayerScript sets P1 right after Instantiate; Start runs later, before the first Update,
        // so the matching stick is read.
        if (P1)
        {
            X = Input.GetAxis("FireHorizontal1");
            Y = Input.GetAxis("FireVertical1");
        }
        else
        {
            X = Input.GetAxis("FireHorizontal2");
            Y = Input.GetAxis("FireVertical2");
        }
        direction = new Vector3(-X, 0, -Y);
        GetComponent<Rigidbody>().AddForce(direction * Force);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Wall")
        {
            Destroy(self, 0f);
        }
    }

}
