/*
 * Spawns waves of asteroids forever from this spawner's position. Each wave picks a big or small
 * prefab and a count at random, places each rock at an X or Z offset chosen by ID, then waits a
 * random 3.5 to 6 seconds. The prefab and count are kept in private fields between waves, so a
 * wave whose draw matches neither size reuses the previous wave's prefab and count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AsteroidManager : MonoBehaviour {

    public GameObject self;
    public GameObject BigAsteroid;
    public GameObject SmallAsteroid;
    private GameObject Asteroid;
    private int ammountOfAsteroids;
    private float rightAmount;
    private int AsteroidSelect;
    /// <summary>
    /// Selects the spawner side: 1 and 3 offset along X, 2 and 4 along Z, and any other value
    /// spawns nothing.
    /// </summary>
    public int ID;

	// Use this for initialization
	void Start () {
        StartCoroutine(RandomWait());
	}

    IEnumerator RandomWait()
    {
        while (true)
        {
            //Here we are going to check to see if we are goign to spawn big or small asteroids
            AsteroidSelect = Random.Range(1, 5);
            //Big Asteroids
            if (AsteroidSelect == 1)
            {
                Asteroid = BigAsteroid;
                // The integer Range excludes its max, so this is always 1; the small branch gives
                // 1 or 2.
                ammountOfAsteroids = Random.Range(1, 2);
            }
            //Small Asteroids
            if (AsteroidSelect == 2)
            {
                Asteroid = SmallAsteroid;
                ammountOfAsteroids = Random.Range(1, 3);
            }


            // Until the first draw of 1 or 2, the count is still 0 and Asteroid is unset, so this
            // loop runs zero times.
            for (int i = 0; ammountOfAsteroids > i; i++)
            {
                rightAmount = Random.Range(0, 60);
        

                if (ID == 1)
                {
                    rightAmount = Random.Range(0, 60);
                    Vector3 rowOffset = new Vector3(rightAmount, 0, 0);
                    Instantiate(Asteroid, this.transform.position + (this.transform.right + rowOffset), this.transform.rotation);

                }

                if (ID == 2)
                {
                    rightAmount = Random.Range(0, -60);
                    Vector3 rowOffset = new Vector3(0, 0, rightAmount);
                    Instantiate(Asteroid, this.transform.position + (this.transform.right + rowOffset), this.transform.rotation);
                }

                if (ID == 3)
                {
                    rightAmount = Random.Range(0, -65);
                    Vector3 rowOffset = new Vector3(rightAmount, 0, 0);
                    Instantiate(Asteroid, this.transform.position + (this.transform.right + rowOffset), this.transform.rotation);
                }

                if (ID == 4)
                {
                    rightAmount = Random.Range(0, -60);
                    Vector3 rowOffset = new Vector3(0, 0, rightAmount);
                    Instantiate(Asteroid, this.transform.position + (this.transform.right + rowOffset), this.transform.rotation);
                }

            }
            yield return new WaitForSeconds(Random.Range(3.5f, 6));
        }
    }
}
