/*
 * Drives the enemy spawners with seeded random numbers and checks where and how many enemies
 * appear. SpawnHuman puts enemies as children of the Enemy object at spawn points, and WinScript's
 * live count is read through its private count_ field by Told. SpawnTurret places turrets on
 * points at ground height. EnemyGenerator scatters drones in a box and turns them toward the hero.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SpawnTests : World
{
    static int Told(WinScript win) => (int)typeof(WinScript).GetField("count_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(win);

    [Fact]
    public void SpawnerPausesFillsFirstWaveAndRespawnsWithinLimits()
    {
        // A fixed seed keeps the chosen points the same on every run.
        Random.seed = 4;
        MApplication.CurrentLevel = 3;
        var enemy = Make("Enemy");
        var points = Make("SpawnPoints");
        for (int i = 0; i < 3; i++)
            Make("Point", points).transform.position = new Vector3(10 * i, 0, 50);
        var win = Make<WinScript>("Center");
        win.flag_enemy_static = true;
        var soldier = Host.Prefab("Soldier");
        soldier.tag = "Enemy";
        soldier.AddComponent<NavMeshAgent>();
        soldier.AddComponent<MoveTestScript>();
        var spawner = Make<SpawnHuman>("Spawner");
        (spawner.spawn_points, spawner.object_to_spawn, spawner.object_with_win_script) = (points, soldier, win.gameObject);
        (spawner.max_one_time_count, spawner.little_pause_value, spawner.flag_put_spawn_points) = (2, 1, true);

        Vector3[] Live() => enemy.transform.Cast<Transform>().Select(t => t.position).ToArray();
        void Kill(int i)
        {
            // Destroy is deferred, so frames are stepped after it before anything is counted.
            Object.Destroy(enemy.transform.GetChild(i).gameObject);
            Host.Frames(2);
        }

        Host.Frame();
        // The spawner pauses the game on the first frame.
        Assert.Equal(0, Time.timeScale);
        var wave = Live();
        Assert.Equal(2, wave.Length);
        // The first wave uses two different points out of three.
        Assert.Equal(2, wave.Distinct().Count());
        // With flag_put_spawn_points set, each enemy gets the spawn points as its movement points.
        Assert.All(enemy.transform.Cast<Transform>(), t => Assert.Same(points, t.GetComponent<MoveTestScript>().movement_points));
        Assert.Equal(2, Told(win));
        // This is the one point the first wave did not use.
        var unused = points.transform.Cast<Transform>().Select(t => t.position).Except(wave).Single();

        // The point left out of the wave is ready at once; used ones wait while the game is paused.
        Kill(0);
        Assert.Equal(2, Told(win));
        Assert.Contains(unused, Live());
        Kill(0);
        // While the game is paused, the used points do not refill, so thirty frames bring no
        // spawn.
        Host.Frames(30);
        Assert.Single(Live());
        Assert.Equal(1, Told(win));

        GameplayUtils.ResumeGame();
        // The respawn is expected between 0.9 and 1.1 s after resuming.
        Host.Seconds(0.9f);
        Assert.Single(Live());
        Host.Seconds(0.2f);
        Assert.Equal(2, Live().Length);
        Assert.Equal(2, Told(win));

        // max_count = 3 * 1 + 1 = 4 spawns in all: no more come.
        Kill(1);
        // The four spawns are two in the first wave, one on the unused point and one after the
        // pause.
        Host.Seconds(2);
        Assert.Single(Live());
        Assert.Equal(1, Told(win));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TurretsLandOnDistinctPointsAndGeneratorAimsAtHero()
    {
        // Level 2 is expected to give 4 turrets from the 6 points.
        Random.seed = 7;
        MApplication.CurrentLevel = 2;
        var ground = Make<BoxCollider>("Terrain");
        ground.size = new Vector3(1000, 10, 1000);
        ground.transform.position = new Vector3(0, -5, 0);
        var points = Make("Points");
        for (int i = 0; i < 6; i++)
            Make("Point", points).transform.position = new Vector3(20 * i, 0, 0);
        var turret = Host.Prefab("Turret");
        turret.tag = "Enemy";
        var spawner = Make<SpawnTurret>("Turrets");
        (spawner.SpawnPoints_, spawner.SimpleTurret) = (points, turret);

        Host.Frames(2);
        var turrets = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(4, turrets.Length);
        Assert.Equal(4, turrets.Select(t => t.transform.position.x).Distinct().Count());
        // The x values are 0, 20, … 100, so 100 is the last point.
        Assert.Contains(100, turrets.Select(t => t.transform.position.x)); // the last point too
        // The ground box is centred at -5 and is 10 high, so its top is at y 0.
        Assert.All(turrets, t => Assert.Equal(0, t.transform.position.y, 3));
        Assert.All(turrets, t => Assert.NotNull(t.GetComponent<GoDown>()));

        // The scene is reset, so the turrets do not count as drones below.
        Host.NewWorld();
        var hero = Make("Hero");
        hero.transform.position = new Vector3(0, 300, -100);
        var drone = Host.Prefab("Drone");
        drone.tag = "Enemy";
        var generator = Make<EnemyGenerator>("Generator");
        (generator.Enemy1, generator.count, generator.x_range, generator.y_range, generator.z_range) = (drone, 5, 100, 50, 200);
        Host.Frame();
        var drones = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(5, drones.Length);
        foreach (var d in drones.Select(d => d.transform))
        {
            // With ranges 100, 50 and 200, x must fall in -100..99, y in 0..49 and z in 0..300.
            Assert.InRange(d.position.x, -100, 99);
            Assert.InRange(d.position.y, 0, 49);
            Assert.InRange(d.position.z, 0, 300);
            // Each drone has to face the hero within 0.1 degrees.
            Assert.True(Vector3.Angle(d.forward, hero.transform.position - d.position) < 0.1f);
        }
    }
}
