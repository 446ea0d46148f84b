/*
 * Tracks health for one planet and swaps its material as damage lands, with three health giving
 * the full look and one the most damaged. isPlayerOne chooses which health field and material set
 * are used, and the other field stays untouched. At zero health a death effect spawns and
 * PlayerPlanet is destroyed after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlanetScript : MonoBehaviour
{
    public int PlanetHealthP1;
    public int PlanetHealthP2;
    public Texture currentTexture;
    public GameObject planetDies;
    public GameObject PlayerPlanet;
    public Material Normal;
    public Material Sandy;
    public Material Destroyed;
    public Material HealthMat;
    public Material RuinedMat;
    public Material UnHealthMat;
    private Text WinnerText;
    public bool isPlayerOne;

    // Use this for initialization
    void Start()
    {
    }
    void Update()
    {
        // Only the Z step is scaled by deltaTime; the X step is 0.05 degrees per frame.
        transform.Rotate(0.05f, 0f, 0.05f * Time.deltaTime); 
    }
    public void TakeDamage(int damage)
    {

        if (isPlayerOne)
        {
            PlanetHealthP1 = PlanetHealthP1 - damage;

            ChangeTextureP1();
            // Only a health of exactly 0 destroys the planet; health values with no material
            // branch (0, or above 3) leave the material as it was.
            if (PlanetHealthP1 == 0)
            {
                DestroyPlanet();
            }
        }
        if (!isPlayerOne)
        {
            PlanetHealthP2 = PlanetHealthP2 - damage;

            ChangeTextureP2();
            if (PlanetHealthP2 == 0)
            {
                DestroyPlanet();
            }
        }
    }

    void DestroyPlanet()
    {
        Instantiate(planetDies, PlayerPlanet.transform.position, Quaternion.identity);
        Destroy(PlayerPlanet, 1f);
        
    }

    void ChangeTextureP2()
    {
        if (PlanetHealthP2 == 3)
        {
            GetComponent<Renderer>().material = Normal;
        }
        else if (PlanetHealthP2 == 2)
        {
            GetComponent<Renderer>().material = Sandy;

        }
        else if (PlanetHealthP2 == 1)
        {
            GetComponent<Renderer>().material = Destroyed;
        }
    }

    void ChangeTextureP1()
    {
        if (PlanetHealthP1 == 3)
        {
            GetComponent<Renderer>().material = HealthMat;
        }
        else if (PlanetHealthP1 == 2)
        {
            GetComponent<Renderer>().material = UnHealthMat;

        }
        else if (PlanetHealthP1 == 1)
        {
            GetComponent<Renderer>().material = RuinedMat;
        }
    }
}
