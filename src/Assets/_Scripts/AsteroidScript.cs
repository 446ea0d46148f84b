/*
 * Steers a physics asteroid toward the planet on its side of the board and damages that planet
 * through PlanetScript.TakeDamage on contact. Big asteroids split into two small ones when shot or
 * when Space is pressed, and small ones bounce off projectiles. Planets and projectiles are
 * recognised by tag in the trigger handler, while targets are found by the object names "P1
 * Planet" and "P2 Planet".
 */
using UnityEngine;

public class AsteroidScript : MonoBehaviour
{
    public Transform target;
    public float speed;
    //This Boolean is used to check if this is a bigger asteroid or not
    public bool isBigAsteroid;
    //This is the Asteroid we are about to shatter
    public GameObject smallAsteroid;
    public GameObject PlanetHitPrefab;
    public GameObject rockSmash;
    public GameObject rockplode;
    private Rigidbody rb;
    private float distanceFromObject;
    private bool hit;
    public GameObject self;
    public float forceAmount;
    // Use this for initialization
    void Start()
    {
        // Asteroids are expected on the y = 2 plane that bullets and split fragments also use; any
        // other height is flagged by renaming the object and logging an error.
        if (transform.position.y != 2)
        {
            transform.name = "NOPE";
            Debug.LogError("Wrong Y");

        }
        rb = GetComponent<Rigidbody>();
        distanceFromObject = Random.Range(5f, 12f);
        if (GameObject.Find("P1 Planet"))
        {
            target = GameObject.Find("P1 Planet").GetComponent<Transform>();
        }
        transform.rotation = Random.rotation;

    }
    /// <summary>
    /// Update reassigns target every frame, so a value set here holds only until the next Update.
    /// </summary>
    public void ChangeTarget(Transform newTarget)
    {
        target = newTarget;
    }
    // Update is called once per frame
    void Update()
    {
        // Objects at x <= -8 chase the P1 planet and all others the P2 planet; when that planet no
        // longer exists, target becomes null and no force is applied.
        if (transform.position.x <= -8f)
        {
            if (GameObject.Find("P1 Planet"))
            {
                target = GameObject.Find("P1 Planet").GetComponent<Transform>();
            }
            else
            {
                target = null;
            }
        }
        else
        {
            if (GameObject.Find("P2 Planet"))
            {
                target = GameObject.Find("P2 Planet").GetComponent<Transform>();
            }
            else
            {
                target = null;
            }
        }
        if (target != null)
        {
            rb.AddForce((target.transform.position - transform.position).normalized * forceAmount * Time.smoothDeltaTime);
        }

        if(Input.GetKeyDown(KeyCode.Space) && isBigAsteroid)
        {
            ShatterAsteroid();
        }

    } 

    void ShatterAsteroid()
    {
        Vector3 spawnLocation = transform.position;
        spawnLocation.y = 2;
        GameObject SpawnSmallAsteroid1 = Instantiate(smallAsteroid, spawnLocation, transform.rotation);
        GameObject SpawnSmallAsteroid2 = Instantiate(smallAsteroid, spawnLocation, transform.rotation);
        // The integer Range gives -1 or 0 per axis, so the push is (0,0,0), (-200,0,0), (0,0,-200)
        // or (-200,0,-200), and the second fragment gets the opposite push.
        Vector3 ForceDirection = new Vector3(Random.Range(-1, 1), 0, Random.Range(-1, 1)) * 200;
        SpawnSmallAsteroid1.GetComponent<Rigidbody>().AddForce(ForceDirection);
        SpawnSmallAsteroid2.GetComponent<Rigidbody>().AddForce(-ForceDirection);
        Instantiate(rockSmash, transform.position, Quaternion.Euler(-89, 0, 0));
        Destroy(self, 0f);
    }

    void BounceBack(Vector3 vel)
    {
        rb.velocity = vel;
    }

    void Wrap(string name)
    {
        print("We hit: " + name);
    }
    void OnTriggerEnter(Collider other)
    {
        //Hit Target (Planet)
        if (other.tag == "Planet")
        {
            other.GetComponent<PlanetScript>().TakeDamage(1); //Damage
            Instantiate(PlanetHitPrefab, transform.position, Quaternion.identity); //Prefabbb

            Destroy(self, 0f);

        }
        if (other.tag == "Wall2")
        {
            Destroy(self, 0f);
        }
        if (other.tag == "Projectile")
        {
            if (isBigAsteroid)
            {
                ShatterAsteroid();
            }
            else
            {
                hit = true;
                // A small asteroid takes the projectile's velocity, so it flies off the way the
                // shot was travelling.
                BounceBack(other.GetComponent<Rigidbody>().velocity);
                Instantiate(rockplode, transform.position, Quaternion.identity); //Prefabbb
            }
            Destroy(other.gameObject);
        }

    }

}
