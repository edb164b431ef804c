/*
 * Supplies EnemyWorld, a base of scene helpers for the enemy tests, and tests the enemy health
 * scripts. The cases cover bullets hitting an enemy and deaths that spawn ragdolls and lower a win
 * counter. They also cover the second health component, with its hp bar, blood, transport, crew
 * and explosion remains. Helpers place components with At and Pt, build tagged prefabs with Prefab
 * and Ammo, and find spawned copies by their (Clone) suffix.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Shared by the enemy tests; a script that throws fails the test.
public abstract class EnemyWorld : World, System.IDisposable
{
    /// <summary>
    /// EnemyWorld lists System.IDisposable again, so the interface call at teardown maps to this
    /// hiding method. It disposes the world first and then requires that no errors were logged.
    /// </summary>
    public new void Dispose()
    {
        base.Dispose();
        Assert.Empty(Host.Errors);
    }

    protected static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    /// <summary>
    /// Passes when the vectors differ by under 0.01 in length; the message shows both values.
    /// </summary>
    protected static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 0.01f, want + "" + got);

    /// <summary>
    /// Passes when the transform's forward points within 1 degree of the direction to the target.
    /// </summary>
    protected static void Faces(Transform t, Vector3 target) => Assert.True(Vector3.Angle(t.forward, target - t.position) < 1);

    /// <summary>
    /// Sets the world position and a pure yaw, dropping any earlier pitch or roll. It returns the
    /// same component so calls can chain.
    /// </summary>
    protected static T At<T>(T c, float x, float y, float z, float yaw = 0) where T : Component
    {
        c.transform.position = V(x, y, z);
        c.transform.rotation = Quaternion.Euler(0, yaw, 0);
        return c;
    }

    /// <summary>
    /// Makes a bare transform, under parent when one is given, at the given world position; used
    /// for waypoints and hero markers.
    /// </summary>
    protected static Transform Pt(string name, GameObject parent, float x, float y, float z) => At(Make<Transform>(name, parent), x, y, z);

    protected static T Add<T>(Component c) where T : Component => c.gameObject.AddComponent<T>();

    /// <summary>
    /// The default Respawn tag matches the default of Count(), so tests can count spawned copies
    /// without naming a tag.
    /// </summary>
    protected static GameObject Prefab(string name, string tag = "Respawn")
    {
        var p = Host.Prefab(name);
        p.tag = tag;
        return p;
    }

    // Layer 11: enemy sight rays pass it.
    protected static GameObject Ammo(string tag = "Respawn")
    {
        var p = Prefab("Ammo", tag);
        p.layer = 11;
        p.AddComponent<Rigidbody>();
        p.AddComponent<SphereCollider>();
        return p;
    }

    protected static int Count(string tag = "Respawn") => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>
    /// Finds an object carrying the (Clone) suffix that Instantiate adds. GameObject.Find returns
    /// null when there is none, and the tests assert that through Unity's bool conversion.
    /// </summary>
    protected static GameObject Clone(string prefab) => GameObject.Find(prefab + "(Clone)");

    protected static Vector3 Pos(string prefab) => Clone(prefab).transform.position;

    /// <summary>
    /// Also places a MainCamera-tagged camera at (0,50,-100) for hp bars to face. The terrain box
    /// is centred at the origin, so its top is at y 1.
    /// </summary>
    protected static BoxCollider Ground()
    {
        At(Make<Camera>("Cam"), 0, 50, -100).tag = "MainCamera";
        var t = Make<BoxCollider>("Terrain");
        t.size = V(1000, 2, 1000); return t;
    }
}

public class EnemyHealthTests : EnemyWorld
{
    /// <summary>
    /// Sends a trigger sphere from z along +z at 300 units per second, at the height of the enemy
    /// placed at (0,50,0).
    /// </summary>
    static T Shot<T>(float z) where T : Component
    {
        var b = At(Make<T>("Bullet"), 0, 50, z);
        Add<SphereCollider>(b).isTrigger = true;
        Add<Rigidbody>(b).velocity = V(0, 0, 300);
        return b;
    }

    [Fact]
    public void BulletTriggersHurtEnemy()
    {
        // The static level and the saved gun level are set before any frame runs.
        MApplication.CurrentLevel = 3; PlayerPrefs.SetInt("lvlGun", 3);
        Ground();
        var e = At(Make<EnemyStats>("Zombie"), 0, 50, 0);
        e.tag = "Enemy"; e.HP = 50; e.blood = Prefab("Stain");
        var hit = e.myClip_bullet_hit = new AudioClip();
        var audio = Add<AudioSource>(e);
        Add<SphereCollider>(e).radius = 5;
        var fill = (Make<hpChange>("hpBar", e.gameObject).HPbar = Make("Fill")).transform;
        var bg = Add<BloodGenerator>(e);
        bg.flag_blood_on_hit_point = bg.flag_blood_on_floor = true;
        bg.prefab_blood_part = Prefab("Spray"); bg.prefab_blood_floor = Prefab("Pool");
        // The good bullet starts 30 short and the bad one 60 short, so they reach the enemy's
        // radius-5 sphere at different times.
        var good = Shot<GoodBulletCollisions>(-30);
        var bad = Shot<BadBulletCollisions1>(-60).gameObject;
        Host.Frames(6);
        // The HP, bar scale and stain, pool and spray positions are read six frames in. The pool
        // lands on the terrain top at y 1.
        Assert.Equal(69, e.HP);
        Assert.Equal(172.5f, fill.localScale.x, 3);
        Near(V(0, 94, 0), Pos("Stain")); Near(V(0, 1, 0), Pos("Pool"));
        Near(V(0, 50, -1), Pos("Spray"));
        Host.Frames(30);
        // After 30 more frames both bullets and the spray are gone, and HP has fallen from 69 to
        // 58. The hit clip has played twice at volume 15.
        Assert.False(good || bad || Clone("Spray"));
        Assert.Equal(58, e.HP);
        Assert.Equal(2, audio.played.Count(p => p == (hit, 15)));
    }

    static EnemyStats Foe(float x, AudioClip die = null)
    {
        var e = At(Make<EnemyStats>("Foe"), x, 20, 0);
        e.tag = "Enemy"; e.myClip_die = die;
        Add<AudioSource>(e);
        return e;
    }

    [Fact]
    public void EnemyStatsDeaths()
    {
        var win = Make<WinScript>("Center");
        win.enabled = false; win.Add(); win.Add(); win.Add(); win.Add();
        // count_ is private, so it is read by reflection. Four Add calls start it at 4, and the
        // script is disabled so its own updates do not run.
        var count = typeof(WinScript).GetField("count_", BindingFlags.NonPublic | BindingFlags.Instance);
        Make("Enemy"); Make("Hero");
        var clip = new AudioClip();
        var a = Foe(10, clip);
        a.ragdoll_for_death = Prefab("Ragdoll");
        var b = Foe(20, clip); var c = Foe(30);
        c.flag_is_death_animation = true;
        var anim = (c.anim = Make("Model", c.gameObject)).AddComponent<Animation>();
        var agent = Add<NavMeshAgent>(c); Add<Animator>(c);
        var ai = Add<AllAboutZomby>(c);
        Make("P", ai.movement_points = Make("Points"));
        var icon = Make("KGFMapIcon_enemy", c.gameObject);
        Host.Frame();
        // After two damage calls count_ is 3 and a's death clip has played at volume 10 on a muted
        // source.
        a.damage(); a.damage();
        Assert.Equal(3, count.GetValue(win));
        Assert.True(a.audio.mute && a.audio.played.Contains((clip, 10f)));
        // b is marked dead directly and c takes 20. Three frames later a is destroyed and its
        // ragdoll stands 2 below it, under the object named Enemy. count_ has then reached 1.
        b.dead = true; c.damage(20);
        Host.Frames(3);
        Assert.False(a);
        var ragdoll = Clone("Ragdoll").transform;
        Near(V(10, 18, 0), ragdoll.position);
        Assert.Equal("Enemy", ragdoll.parent.name);
        Assert.Equal(1, count.GetValue(win));
        // c, with its death animation on, ends untagged and plays Death. Its agent, AI and stats
        // are disabled and its map icon is destroyed.
        Assert.True(c.tag == "Untagged" && anim.IsPlaying("Death"));
        Assert.False(agent.enabled || ai.enabled || c.enabled || icon);
    }

    static EnemyStats_v2 Unit(string name)
    {
        var u = At(Make<EnemyStats_v2>(name), 0, 20, 0);
        // Every unit has 10 hp, turns aggressive when damaged and is destroyed on death.
        u.max_hp = 10; u.flag_agro_after_dmg = u.flag_need_to_destroy = true;
        Add<NavMeshAgent>(u); Add<MoveTestScript>(u);
        return u;
    }

    [Fact]
    public void EnemyStatsV2AndRemains()
    {
        var gen = Add<ExpGenerator>(Ground());
        Pt("Hero", null, 100, 0, 0);
        Pt("P", Make("SpawnPoints"), 0, 20, 50);
        var clip = (gen.exp2 = Prefab("Blast")).AddComponent<ExpSuicide>().myClip = new AudioClip();
        gen.exp2.AddComponent<AudioSource>();
        var truck = Unit("Truck"); Add<TurretDeath>(truck);
        var s = Unit("Soldier");
        s.parent_transport = truck.gameObject;
        s.flag_is_parent_transport = s.flag_generate_blood = s.flag_is_hp_bar = s.flag_is_model_after_death = true;
        // The bar prefab holds a Hp_value image whose fill shows the remaining health.
        Make<Image>("Hp_value", s.hp_bar_perf = Prefab("Bar"));
        s.hp_bar_size_scale = 2; s.indent = 5; s.prefab_blood_sprite = Prefab("Blood"); s.die_sound = Prefab("Cry", "Cry");
        s.model_after_death = Prefab("Wreck", "Finish"); s.time_to_destoy_model_after_death = 1;
        var crew = new[] { s.gameObject, Make("Driver") };
        var tank = Make<Is_staff>("Tank");
        tank.staff = crew; tank.corpse_of_this = Prefab("Corpse");
        Add<NavMeshAgent>(tank).destination = V(0, 0, 1);
        Add<isDriver>(truck).driver = crew[1];
        var dead = Unit("Dead");
        (dead.flag_dead, dead.flag_need_to_destroy, dead.die_sound) = (true, false, Prefab("Moan", "Moan"));
        // Two frames in, the already dead unit has played its moan once. The soldier's bar sits 5
        // above it, is scaled by 2 and faces the Ground camera.
        Host.Frames(2);
        Assert.Equal(1, Count("Moan"));
        var bar = s.transform.Find("Bar(Clone)");
        Near(V(0, 5, 0), bar.position - s.transform.position); Near(V(2, 2, 2), bar.localScale);
        Faces(bar, V(0, 50, -100));
        // Taking 4 of 10 hp leaves a fill of 0.6. The soldier then heads to the hero's x, and its
        // transport truck turns aggressive at full hp.
        s.Damage(4); Host.Frame();
        Assert.Equal(0.6f, bar.Find("Hp_value").GetComponent<Image>().fillAmount, 4);
        Near(V(100, 20, 0), s.GetComponent<NavMeshAgent>().destination);
        var drive = truck.GetComponent<MoveTestScript>();
        Assert.True(drive.flag_agro && truck.cur_hp == 10);
        Assert.Equal(1, Pos("Blood").y);
        // Another 6 reaches zero and a further 1 arrives after death. Still only one wreck and one
        // cry exist, and the tank survives while its driver lives.
        s.Damage(6); s.Damage(1);
        Host.Frame();
        Assert.False(s);
        Assert.True(Count("Finish") == 1 && Count("Cry") == 1 && tank);
        // Destroying the driver freezes the truck and disables its mover. It also replaces the
        // tank with a corpse at the agent's destination. A second later the wreck, with lifetime
        // 1, is gone.
        Object.Destroy(crew[1]);
        Host.Frames(2);
        Vector3 truckAt = truck.transform.position;
        Host.Seconds(1);
        Assert.Equal(0, Count("Finish"));
        Near(truckAt, truck.transform.position);
        Assert.False(drive.enabled || tank);
        Near(V(0, 0, 1), Pos("Corpse"));
        // Damage equal to max hp kills the truck. The blast spawns at its last position and plays
        // its clip at volume 0.2, and a second later it is gone.
        truck.Damage(10);
        Host.Frames(3);
        var blast = Clone("Blast");
        Near(truckAt, blast.transform.position);
        Assert.Contains((clip, 0.2f), blast.audio.played);
        Host.Seconds(1);
        Assert.False(blast);
    }
}
