/*
 * Drives the game's scripts on the simulated engine with xUnit and checks the positions, counts,
 * names and health they leave in the scene. The scene list, input and time are static and shared,
 * so tests run one at a time and the constructor empties the scene before each. Time.time is never
 * reset, so tests measure by counting steps or from the current time. Helpers place objects at
 * height 2, step in 0.1 s frames, count scene objects by name and compare vectors within a
 * tolerance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its objects as the example's scenes do, and plays them on the stand-in engine.
public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
    }

    static T Add<T>(string name, float x = 0, float z = 0) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, 2, z);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Makes fresh prefabs on every call and places one copy. A big rock's copy still links to the
    /// small prefab, since Instantiate remaps only links to the original's own object and
    /// components.
    /// </summary>
    static GameObject Rock(bool big, float x, float z = 0, float y = 2)
    {
        GameObject small = Scenes.Asteroid("Small Asteroid", null, 1);
        return Object.Instantiate(big ? Scenes.Asteroid("Big Asteroid", small, 2) : small, new Vector3(x, y, z), Quaternion.identity);
    }

    /// <summary>
    /// Rounds the step count so float error cannot lose a frame: Play(1.8f) takes 18 steps of 0.1
    /// s.
    /// </summary>
    static void Play(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds * 10); i++)
        {
            Engine.Step(0.1f);
        }
    }

    /// <summary>
    /// Every GameObject gets exactly one Transform in its constructor, so this counts scene objects
    /// by name. Prefabs are outside the scene and are not counted.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    static void Near(Vector3 expected, Vector3 actual)
    {
        Vector3 d = expected - actual;
        // The sum of absolute component differences must be under 0.001; on failure the message
        // shows the actual vector.
        Assert.True(System.Math.Abs(d.x) + System.Math.Abs(d.y) + System.Math.Abs(d.z) < 1e-3f, $"{actual}");
    }

    [Fact]
    public void ButtonZeroOnTheTitleScreenLoadsMainGame()
    {
        string loaded = null;
        // Records the name instead of building a scene, so the only visible effect of loading is
        // Engine.Reset removing the title.
        SceneManager.builder = sceneName => loaded = sceneName;
        Scenes.BuildTitle();
        Engine.Step(0.1f);
        Assert.Null(loaded);
        // Pressed between frames, the key is down for exactly the next Step.
        Input.SetKey(KeyCode.Joystick2Button0, true);
        Engine.Step(0.1f);
        Assert.Equal("MainGame", loaded);
        Assert.False(GameObject.Find("Title"));
    }

    [Fact]
    public void RotateAxisTurnsOnlyItsPlayersPivot()
    {
        // The second pivot keeps isFirstPlayer false and must not turn. The first should make a
        // quarter turn (90 degrees a second over ten 0.1 s frames), bringing right from (1, 0, 0)
        // to (0, 0, -1).
        offSetPlayerScript first = Add<offSetPlayerScript>("P1"), second = Add<offSetPlayerScript>("P2");
        first.isFirstPlayer = true;
        first.MoveSpeed = second.MoveSpeed = 90;
        Input.SetAxis("P1Rotate", 1);
        Play(1);
        Near(new Vector3(0, 0, -1), first.transform.right);
        Assert.Equal(Quaternion.identity, second.transform.rotation);
    }

    [Fact]
    public void GunFacesAgainstItsPlayersStick()
    {
        GunRotationScript gun = Add<GunRotationScript>("Gun");
        Input.SetAxis("FireHorizontal1", 1);
        // P1 stays false. The gun is expected to face (0, 0, -1), against vertical axis 2 at 1,
        // and the first player's horizontal axis should not turn it.
        Input.SetAxis("FireVertical2", 1);
        Engine.Step(0.1f);
        Near(new Vector3(0, 0, -1), gun.transform.rotation * new Vector3(0, 0, 1));
    }

    static PlayerScript Shooter(bool first)
    {
        PlayerScript player = Add<PlayerScript>("Player");
        // The player stands at y 0, yet the next test expects the shot at y 2.
        player.transform.position = new Vector3(-14, 0, 3);
        player.BulletPrefab = Scenes.Laser();
        player.isFirstPlayer = first;
        Input.SetKey(first ? KeyCode.Joystick1Button5 : KeyCode.Joystick2Button5, true);
        return player;
    }

    [Fact]
    public void ButtonFiveShootsALaserAlongTheStick()
    {
        PlayerScript player = Shooter(true);
        Input.SetAxis("FireVertical1", 1);
        // After one frame with the stick up, there should be one laser at (-14, 2, 3) facing (0,
        // 0, -1) and marked as the first player's. The player's right should be tilted 2 degrees
        // about z.
        Engine.Step(0.1f);
        GameObject laser = GameObject.Find("Laser(Clone)");
        Assert.Equal(new Vector3(-14, 2, 3), laser.transform.position);
        Near(new Vector3(0, 0, -1), laser.transform.rotation * new Vector3(0, 0, 1));
        Assert.True(laser.GetComponent<LaserScript>().P1);
        Near(Quaternion.Euler(0, 0, 2) * new Vector3(1, 0, 0), player.transform.right);
    }

    [Fact]
    public void HeldButtonShootsOncePerHalfSecondAndNotWithTheStickCentred()
    {
        // Both players hold button 5, but only the second player's stick is off centre, so after
        // five frames the single laser must be the second player's. Four more frames, 0.9 s in
        // all, must add exactly one.
        Shooter(true);
        Shooter(false);
        Input.SetAxis("FireHorizontal2", 1);
        Play(0.5f);
        Assert.False(Object.FindObjectsOfType<LaserScript>().Single().P1);
        Play(0.4f);
        Assert.Equal(2, Count("Laser(Clone)"));
    }

    [Fact]
    public void LaserFliesAgainstTheStickUntilItsTimeIsOverOrAWall()
    {
        Input.SetAxis("FireHorizontal1", 1);
        GameObject laser = Object.Instantiate(Scenes.Laser(), new Vector3(0, 2, 0), Quaternion.identity);
        // This laser sits inside the wall's box and must be gone after the first frame.
        GameObject walled = Object.Instantiate(Scenes.Laser(), new Vector3(0, 2, 50), Quaternion.identity);
        Add<Collider>("Wall", 0, 50).gameObject.tag = "Wall";
        laser.GetComponent<LaserScript>().P1 = true;
        Engine.Step(0.1f);
        Assert.False(walled);
        // 1800 times 0.1 s on unit mass gives 180, pointing against the stick's +x.
        Assert.Equal(new Vector3(-180, 0, 0), laser.GetComponent<Rigidbody>().velocity);
        // The laser should be alive at 1.9 s (19 frames) and gone by 2.2 s, either side of its 2 s
        // timer.
        Play(1.8f);
        Assert.True(laser);
        Play(0.3f);
        Assert.False(laser);
    }

    [Fact]
    public void EachSpawnerSendsWavesAlongItsEdge()
    {
        // Index is ID minus 1. Even edges keep z at 0 and spread x between low and high; odd edges
        // keep x at 1 and spread z. last holds each edge's latest wave time.
        float[] low = { 1, -59, -63, -59 }, high = { 60, 0, 1, 0 }, last = { -99, -99, -99, -99 };
        for (int id = 1; id <= 4; id++)
        {
            AsteroidManager manager = Add<AsteroidManager>("Spawner");
            manager.ID = id;
            manager.BigAsteroid = new GameObject("Big" + id, true);
            manager.SmallAsteroid = new GameObject("Small" + id, true);
        }
        // Checks run before each Step, the first at the start; 1000 frames are 100 s.
        for (int step = 0, seen = 0; step < 1000; step++, Engine.Step(0.1f))
        {
            Transform[] rocks = Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("(Clone)")).ToArray();
            // Only copies not seen before are checked, which relies on new objects being appended
            // to the scene list. The eighth character from the end is the ID: "Big3(Clone)" gives
            // '3', so edge 2.
            foreach (var wave in rocks.Skip(seen).GroupBy(t => t.name[^8] - '1'))
            {
                int edge = wave.Key;
                // Waves from one edge must be more than 3.4 s apart, and each wave is one big
                // rock, one small rock or two small rocks.
                Assert.True(Time.time - last[edge] > 3.4f);
                last[edge] = Time.time;
                Assert.Contains(string.Concat(wave.Select(t => t.name[0])), new[] { "B", "S", "SS" });
                foreach (Vector3 p in wave.Select(t => t.position))
                {
                    Assert.Equal((edge % 2, 2), (edge % 2 == 0 ? p.z : p.x, p.y));
                    Assert.InRange(edge % 2 == 0 ? p.x : p.z, low[edge], high[edge]);
                }
            }
            seen = rocks.Length;
        }
        // Every edge must have spawned at least once, since -99 is below any time reached.
        Assert.All(last, time => Assert.True(time > 0));
    }

    [Fact]
    public void AsteroidIsPulledToThePlanetOnItsSideAndEndsOnItOrWall2()
    {
        PlanetScript first = Scenes.Planet(true), second = Scenes.Planet(false);
        // Planets sit at x -20 and 20. left and right straddle x -8 to -7.9 and must be pulled
        // opposite ways. falling overlaps the second planet (gap 2 against half sizes 1 + 3) and
        // walled overlaps the Wall2 box, so both must go. high, off the y = 2 plane, is expected
        // to be renamed NOPE.
        GameObject left = Rock(false, -8), right = Rock(false, -7.9f), falling = Rock(true, 18), walled = Rock(false, 40), high = Rock(false, 0, 9, 5);
        Add<Collider>("Wall", 40).gameObject.tag = "Wall2";
        Engine.Step(0.1f);
        Assert.True(left.GetComponent<Rigidbody>().velocity.x < 0);
        Assert.True(right.GetComponent<Rigidbody>().velocity.x > 0);
        Assert.False(falling || walled);
        Assert.Equal("NOPE", high.name);
        Assert.Equal(1, Count("Planet Hit(Clone)"));
        Assert.Equal((3, 2), (first.PlanetHealthP1, second.PlanetHealthP2));
    }

    [Fact]
    public void LaserShattersABigAsteroidAndBouncesASmallOne()
    {
        GameObject big = Rock(true, 0, 10), small = Rock(false, 0, -10);
        // shatterer sits on the big rock; bouncer, moving at (5, 0, 0), sits on the small one.
        // Both lasers must be gone after one frame, and the small rock takes bouncer's velocity.
        GameObject shatterer = Object.Instantiate(Scenes.Laser(), new Vector3(0, 2, 10), Quaternion.identity);
        GameObject bouncer = Object.Instantiate(Scenes.Laser(), new Vector3(0, 2, -10), Quaternion.identity);
        bouncer.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
        Engine.Step(0.1f);
        Assert.False(big || shatterer || bouncer);
        Assert.Equal((3, 1, 1), (Count("Small Asteroid(Clone)"), Count("Rock Smash(Clone)"), Count("Rockplode(Clone)")));
        Assert.Equal(new Vector3(5, 0, 0), small.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void SpaceShattersBigAsteroidsOnly()
    {
        GameObject big = Rock(true, 0), small = Rock(false, 10);
        Input.SetKey(KeyCode.Space, true);
        Engine.Step(0.1f);
        Assert.False(big);
        Assert.True(small);
        Assert.Equal(3, Count("Small Asteroid(Clone)"));
    }

    [Fact]
    public void PlanetFallsAtZeroHealth()
    {
        PlanetScript planet = Scenes.Planet(true);
        // With one point left, a small rock at -18 overlapping the planet ends it. The planet
        // starts turning and one Planet Dies appears at once, and the planet is removed between
        // 0.9 s and 1.2 s.
        planet.PlanetHealthP1 = 1;
        Rock(false, -18);
        Engine.Step(0.1f);
        Assert.NotEqual(Quaternion.identity, planet.transform.rotation);
        Assert.Equal(1, Count("Planet Dies(Clone)"));
        Play(0.8f);
        Assert.True(planet.gameObject);
        Play(0.3f);
        Assert.False(GameObject.Find("P1 Planet"));
    }

    [Fact]
    public void EachPlayersPlanetShowsItsOwnMaterials()
    {
        PlanetScript first = Scenes.Planet(true), second = Scenes.Planet(false);
        // Four points means three hits leave 3, 2 and 1. The first planet should show HealthMat,
        // UnHealthMat, RuinedMat and the second Normal, Sandy, Destroyed.
        first.PlanetHealthP1 = second.PlanetHealthP2 = 4;
        string shown = "";
        for (int hit = 0; hit < 3; hit++)
        {
            first.TakeDamage(1);
            second.TakeDamage(1);
            shown += first.GetComponent<Renderer>().material.name + second.GetComponent<Renderer>().material.name;
        }
        Assert.Equal("HealthMatNormalUnHealthMatSandyRuinedMatDestroyed", shown);
    }

    [Fact]
    public void ObjectIsGoneItsTimeAfterLoading()
    {
        DestroyOnLoad effect = Add<DestroyOnLoad>("Effect");
        effect.TimeToDie = 1;
        // With TimeToDie 1, the object should be alive at 0.9 s and gone by 1.2 s.
        Play(0.9f);
        Assert.True(effect.gameObject);
        Play(0.3f);
        Assert.False(GameObject.Find("Effect"));
    }

    [Fact]
    public void MoveXDriftsAlongItsOwnX()
    {
        MoveX drift = Add<MoveX>("Drift");
        // Turned 90 degrees about y, its own x points along -z; 2 units a second for 1 s gives (0,
        // 2, -2).
        drift.transform.rotation = Quaternion.Euler(0, 90, 0);
        drift.speed = 2;
        Play(1);
        Near(new Vector3(0, 2, -2), drift.transform.position);
    }

    [Fact]
    public void AsteroidTurnsEveryFrame()
    {
        asteroidrotate rock = Add<asteroidrotate>("Rock");
        Engine.Step(0.1f);
        Assert.NotEqual(Quaternion.identity, rock.transform.rotation);
    }
}
