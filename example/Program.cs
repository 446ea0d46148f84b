// The host's part that Unity plays: Scenes lays out the scenes, and the loop plays at 60 frames a second with scripted hands.
using UnityEngine;
using UnityEngine.SceneManagement;
using static System.Console;

// Set by the scene builder and true only while "MainGame" is laid out. It moves the scripted hands
// from the title button to the first player's controls and turns the reports on.
bool inGame = false;
// SceneManager.LoadScene empties the scene and clears the axes and held keys before calling this,
// so the main game starts from nothing. Any other scene name leaves the scene empty and inGame
// false.
SceneManager.builder = sceneName =>
{
    WriteLine("Loading " + sceneName);
    inGame = sceneName == "MainGame";
    if (inGame)
    {
        Scenes.BuildMainGame();
    }
};
// The title is laid out directly rather than through LoadScene, so the builder does not run for
// it.
Scenes.BuildTitle();
WriteLine("Title screen: button 0 on joystick 1 or 2 to play");

// Each Step adds 1/60 s to Time.time, so two simulated minutes take about 7200 frames.
while (Time.time < 120)
{
    // Button 0 is held from the first second on the title and released in the game. Input.SetKey
    // marks a key down only when it goes from released to held, so holding it gives a single
    // press.
    Input.SetKey(KeyCode.Joystick1Button0, !inGame && Time.time > 1);
    if (inGame)
    {
        // Rotation is held at full and button 5 stays held. The fire stick sweeps a circle at 2
        // radians a second, pointing at (cos 1, sin 1) at 0.5 s. Loading clears axes and keys, and
        // setting them every frame restores them.
        Input.SetAxis("P1Rotate", 1);
        Input.SetAxis("FireHorizontal1", System.MathF.Cos(Time.time * 2));
        Input.SetAxis("FireVertical1", System.MathF.Sin(Time.time * 2));
        Input.SetKey(KeyCode.Joystick1Button5, true);
    }
    Engine.Step(1 / 60f);
    // Time.time times 60 is the frame count plus float drift, and rounding it makes the report
    // come once per simulated second. For example, frame 120 gives 120 % 60 == 0 at about 2 s.
    if (inGame && System.MathF.Round(Time.time * 60) % 60 == 0)
    {
        // FindObjectsOfType searches only the scene list, so the asteroid prefabs made by Scenes
        // are not counted.
        WriteLine($"{Time.time,4:0} s  asteroids: {Object.FindObjectsOfType<AsteroidScript>().Length,2}  {Planet("P1 Planet")}  {Planet("P2 Planet")}");
    }
    // A planet counts as gone once it leaves the scene list: Find then gives null, which converts
    // to false.
    if (inGame && !(GameObject.Find("P1 Planet") && GameObject.Find("P2 Planet")))
    {
        // If P1 Planet is still found, the other one fell; if both fell in the same frame, P1 is
        // named.
        WriteLine($"{(GameObject.Find("P1 Planet") ? "P2" : "P1")} Planet is destroyed after {Time.time:0.0} s");
        return;
    }
}
WriteLine("Two minutes are over: both planets stand");

// Shows the health field of the planet's own player (PlanetHealthP1 for P1 Planet, PlanetHealthP2
// for P2 Planet), then its material's name padded to 11 characters so the columns line up.
string Planet(string name)
{
    PlanetScript planet = GameObject.Find(name).GetComponent<PlanetScript>();
    return $"{name}: health {(planet.isPlayerOne ? planet.PlanetHealthP1 : planet.PlanetHealthP2)}, {planet.GetComponent<Renderer>().material.name,-11}";
}

/// <summary>
/// Lays out the title and main game for the host and builds the prefabs; the tests call the same
/// builders.
/// </summary>
public static class Scenes
{
    public static void BuildTitle()
    {
        GameObject title = new GameObject("Title");
        title.AddComponent<Continue>().self = title;
        title.AddComponent<MoveX>().speed = 0.5f;
    }

    public static void BuildMainGame()
    {
        // Prefabs are made first and kept out of the scene. Only the big one links to the small
        // one, and isBigAsteroid is set from that link.
        GameObject small = Asteroid("Small Asteroid", null, 1);
        GameObject big = Asteroid("Big Asteroid", small, 2);
        for (int p = 1; p <= 2; p++)
        {
            bool first = p == 1;
            Planet(first);
            // Each player gets a pivot and a separate gun at the same spot, 6 units in from its
            // planet: x -14 beside the planet at -20, and 14 beside 20.
            GameObject pivot = new GameObject($"P{p} Player"), gun = new GameObject($"P{p} Gun");
            pivot.transform.position = gun.transform.position = new Vector3(first ? -14 : 14, 2, 0);
            offSetPlayerScript orbit = pivot.AddComponent<offSetPlayerScript>();
            orbit.isFirstPlayer = first;
            orbit.MoveSpeed = 90;
            PlayerScript player = pivot.AddComponent<PlayerScript>();
            // A new laser prefab is made for each player, so the two never share one.
            player.BulletPrefab = Laser();
            player.isFirstPlayer = first;
            gun.AddComponent<GunRotationScript>().P1 = first;
        }

        // Walls at x -45 and 45 are 2 thick in x and 100 long in z; walls at z 45 and -45 are the
        // other way round. Boxes 0 to 3 are tagged Wall, and 4 to 7 lie on the same edges tagged
        // Wall2, so anything reaching an edge overlaps both.
        float[] wallX = { -45, 45, 0, 0 }, wallZ = { 0, 0, 45, -45 };
        for (int i = 0; i < 8; i++)
        {
            GameObject wall = new GameObject("Wall") { tag = i < 4 ? "Wall" : "Wall2" };
            wall.transform.position = new Vector3(wallX[i % 4], 2, wallZ[i % 4]);
            wall.AddComponent<Collider>().size = new Vector3(wallZ[i % 4] == 0 ? 2 : 100, 10, wallX[i % 4] == 0 ? 2 : 100);
        }

        // The four edges: ID 1 top, 2 left, 3 bottom, 4 right.
        float[] spawnX = { -31, -36, 33, 34 }, spawnZ = { 32, 30, -32, 30 };
        // All four spawners share the same two asteroid prefabs and differ in ID and position.
        for (int id = 1; id <= 4; id++)
        {
            GameObject spawner = new GameObject("Asteroid Manager");
            spawner.transform.position = new Vector3(spawnX[id - 1], 2, spawnZ[id - 1]);
            AsteroidManager manager = spawner.AddComponent<AsteroidManager>();
            manager.self = spawner;
            manager.ID = id;
            manager.BigAsteroid = big;
            manager.SmallAsteroid = small;
        }
    }

    /// <summary>
    /// Each listed name must match a public field of PlanetScript, or GetField gives null. Each
    /// Material carries its field's name, which the reports print.
    /// </summary>
    public static PlanetScript Planet(bool first)
    {
        GameObject planet = new GameObject(first ? "P1 Planet" : "P2 Planet") { tag = "Planet" };
        planet.transform.position = new Vector3(first ? -20 : 20, 2, 0);
        planet.AddComponent<Collider>().size = new Vector3(6, 6, 6);
        PlanetScript script = planet.AddComponent<PlanetScript>();
        foreach (string material in new[] { "Normal", "Sandy", "Destroyed", "HealthMat", "RuinedMat", "UnHealthMat" })
        {
            typeof(PlanetScript).GetField(material).SetValue(script, new Material(material));
        }
        // The first planet starts on HealthMat and the second on Normal. Both health fields are
        // set to 3, though each planet reports only its own player's.
        planet.AddComponent<Renderer>().material = first ? script.HealthMat : script.Normal;
        script.isPlayerOne = first;
        script.PlanetHealthP1 = script.PlanetHealthP2 = 3;
        script.PlayerPlanet = planet;
        script.planetDies = Effect("Planet Dies");
        return script;
    }

    /// <summary>
    /// Kept out of the scene. With unit mass, Force 1800 over one 0.1 s frame gives a speed of 180,
    /// as the laser test checks.
    /// </summary>
    public static GameObject Laser()
    {
        GameObject laser = new GameObject("Laser", true) { tag = "Projectile" };
        LaserScript script = laser.AddComponent<LaserScript>();
        script.self = laser;
        script.Force = 1800;
        script.timerInSeconds = 2;
        laser.AddComponent<Rigidbody>();
        laser.AddComponent<Collider>();
        return laser;
    }

    /// <summary>
    /// A null smallAsteroid makes the small kind. The box collider is a cube of the given size: 1
    /// for small, 2 for big.
    /// </summary>
    public static GameObject Asteroid(string name, GameObject smallAsteroid, float size)
    {
        GameObject asteroid = new GameObject(name, true);
        AsteroidScript script = asteroid.AddComponent<AsteroidScript>();
        script.self = asteroid;
        script.isBigAsteroid = smallAsteroid != null;
        script.smallAsteroid = smallAsteroid;
        script.forceAmount = 15;
        script.PlanetHitPrefab = Effect("Planet Hit");
        script.rockSmash = Effect("Rock Smash");
        script.rockplode = Effect("Rockplode");
        asteroid.AddComponent<Rigidbody>();
        asteroid.AddComponent<Collider>().size = new Vector3(size, size, size);
        asteroid.AddComponent<asteroidrotate>();
        return asteroid;
    }

    /// <summary>
    /// Effects carry a DestroyOnLoad with TimeToDie 1; the tests expect such an object gone about a
    /// second after it appears.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject effect = new GameObject(name, true);
        effect.AddComponent<DestroyOnLoad>().TimeToDie = 1;
        return effect;
    }
}
