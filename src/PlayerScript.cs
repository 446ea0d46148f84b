/*
 * Spins the player object and, while its fire button is held, shoots BulletPrefab along the
 * negated right stick at most once every half second. isFirstPlayer selects joystick 1 with the
 * FireP1 cooldown, or joystick 2 with FireP2. Each spawned bullet's LaserScript.P1 is set to
 * match, so the bullet reads the same stick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public GameObject BulletPrefab;

    public float speed = 2;
    public Transform playerTransform;
    private bool FireP1 = true;
    private bool FireP2 = true;

    public bool isFirstPlayer;

    float directionX;
    float directionZ;
    private bool m_isAxisInUse = false;
    Vector3 direction;
    Quaternion rotation;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, 20f * Time.deltaTime);
        if (isFirstPlayer)
        {

            foreach (string joystick in Input.GetJoystickNames())
            {
                print(joystick);
            }
            // StartCoroutine runs RefreshP1 up to its first yield at once, so FireP1 is false
            // before this frame ends and stays false for 0.5 s; the cooldown starts even when the
            // stick is centred and no bullet spawns.
            if (Input.GetKey(KeyCode.Joystick1Button5) && FireP1)
            {
                StartCoroutine(RefreshP1());
                float DirectionHorizontalP1 = Input.GetAxisRaw("FireHorizontal1");
                float DirectionVerticalP1 = Input.GetAxisRaw("FireVertical1");
                direction = new Vector3(-DirectionHorizontalP1, 0, -DirectionVerticalP1);
                if (DirectionHorizontalP1 == 0)
                {
                    DirectionHorizontalP1 = 1;
                }
                if (DirectionVerticalP1 == 0)
                {
                    DirectionVerticalP1 = 1;
                }

                //Bullet Shooting code
                if (direction != Vector3.zero)
                {
                    // Reached only for a non-zero stick; for example, a raw stick of (1, 0) gives
                    // direction (-1, 0, 0), so the bullet faces -X.
                    rotation = Quaternion.LookRotation(direction, Vector3.up);
                    Vector3 spawnLocation = transform.position;
                    // Bullets spawn on the y = 2 plane that asteroids check for in Start, so both
                    // move in the same plane.
                    spawnLocation.y = 2;
                    Instantiate(BulletPrefab, spawnLocation, rotation).GetComponent<LaserScript>().P1 = true;
                    
                }
                



            }
        }
        //P2
        if (!isFirstPlayer)
        {
            // Mirrors the player-one branch with the joystick 2 button, the second axis pair and
            // the FireP2 cooldown.
            if (Input.GetKey(KeyCode.Joystick2Button5) && FireP2)
            {

                StartCoroutine(RefreshP2());
                float DirectionHorizontalP2 = Input.GetAxisRaw("FireHorizontal2");
                float DirectionVerticalP2 = Input.GetAxisRaw("FireVertical2");
                direction = new Vector3(-DirectionHorizontalP2, 0, -DirectionVerticalP2);
                if (DirectionHorizontalP2 == 0)
                {
                    DirectionHorizontalP2 = 1;
                }
                if (DirectionVerticalP2 == 0)
                {
                    DirectionVerticalP2 = 1;
                }

                //Bullet Shooting code
                if (direction != Vector3.zero)
                {
                    rotation = Quaternion.LookRotation(direction, Vector3.up);
                    Vector3 spawnLocation = transform.position;
                    spawnLocation.y = 2;
                    Instantiate(BulletPrefab, spawnLocation, rotation).GetComponent<LaserScript>().P1 = false;

                }




            }
        }

    }
    IEnumerator RefreshP1()
    {
        FireP1 = false;
        yield return new WaitForSeconds(.5f);
        FireP1 = true;
    }

    IEnumerator RefreshP2()
    {
        FireP2 = false;
        yield return new WaitForSeconds(.5f);
        FireP2 = true;
    }

}
