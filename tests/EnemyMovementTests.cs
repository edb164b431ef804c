/*
 * Tests the enemy movement scripts. The cases cover craft manoeuvring around a hero and a rock,
 * and a zomby that wanders, spots, turns and fires. They also cover patrollers cycling through
 * tagged points, and towers and turrets tracking enemies or the hero. Random.seed is fixed first
 * so that random choices repeat between runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyMovementTests : EnemyWorld
{
    [Fact]
    public void CraftManoeuvres()
    {
        Random.seed = 1;
        Make("Hero");
        // Hero ahead, behind far, behind near, close, aside at 901; a rock ahead.
        var c = new[] { (0, -1000, 0), (0, 1000, 0), (0, 500, 0), (0, -100, 0), (0, 901, 135), (2000, -1000, 0) }
            .Select(p => At(Make<EnemyMove_v0>("Craft"), p.Item1, 0, p.Item2, p.Item3).transform).ToArray();
        At(Make<BoxCollider>("Rock"), 2000, 0, -800).transform.localScale = V(100, 100, 10);
        // Starting rotations are kept so each craft's turn over 20 frames can be measured.
        var start = c.Select(t => t.rotation).ToArray();
        Host.Frames(20);
        var turned = c.Select((t, i) => Quaternion.Angle(start[i], t.rotation)).ToArray();
        // Flying straight covers 40 units in 20 frames, 2 per frame.
        Near(V(0, 0, -960), c[0].position);
        Assert.Equal(28, turned[1], 1);
        Assert.True(turned[2] < 9 && c[2].position.magnitude > 530);
        Assert.Equal(16, turned[3], 1);
        Assert.Equal(28, turned[4], 1);
        // The craft at 901 with yaw 135 ends nearer than 900, and the one facing the rock climbs
        // above 5.
        Assert.True(c[4].position.magnitude < 900 && c[5].position.y > 5);
        // Mid-turn with the hero close: one manoeuvre a frame.
        Vector3 at = c[1].position = V(0, 0, 100);
        Host.Frame();
        // A move of exactly 2 shows that a single manoeuvre ran in that frame.
        Assert.Equal(2, (c[1].position - at).magnitude, 3);
    }

    [Fact]
    public void ZombyWandersSightsTurnsAndFires()
    {
        Random.seed = 2;
        var hero = At(Make<SphereCollider>("Hero"), 0, 0, 1000).transform; hero.tag = "Hero";
        var z = At(Make<AllAboutZomby>("Zomby"), 0, 0, 0, 90);
        Add<NavMeshAgent>(z).speed = 20; Add<SphereCollider>(z);
        var anim = Add<Animator>(z); var audio = Add<AudioSource>(z);
        // range 300 keeps the hero at 1000 out of sight, so the zomby wanders between points A and
        // B.
        z.range = 300; z.turn_speed = 90; z.shot_pause_max = 2; z.animation_pause_max = 0.5f; z.pause_laught_max = 1;
        z.bullet = Ammo(); z.bullet_speed = 50; z.myClip_laugh = new AudioClip();
        var shot = z.myClip_shot = new AudioClip();
        z.gun = Make("Gun", z.gameObject);
        Pt("A", z.movement_points = Make("Points"), 100, 0, 0);
        Pt("B", z.movement_points, -100, 0, 0);
        Host.Seconds(4);
        // Four seconds of wandering give four sounds and animator state 2.
        Assert.True(audio.played.Count == 4 && anim.GetInteger("state") == 2);
        // Bringing the hero to 200 puts it in range. Within 0.75 s the zomby stops, faces it,
        // switches to state 3 and plays one shot sound before any round exists.
        hero.position = V(0, 0, 200);
        Vector3 at = z.transform.position;
        Host.Seconds(0.75f);
        Near(at, z.transform.position);
        Faces(z.transform, hero.position);
        Assert.Equal(3, anim.GetInteger("state"));
        Assert.Single(audio.played, p => p.clip == shot);
        Assert.Equal(0, Count());
        Host.Seconds(0.5f);
        // The round leaves half a second later from the stopped position, moving toward the hero
        // at bullet_speed 50.
        Near((hero.position - at).normalized * 50, Clone("Ammo").rigidbody.velocity);
    }

    [Fact]
    public void Patrols()
    {
        Random.seed = 3;
        Make("Hero");
        var sp = Make("SpawnPoints");
        // Four points are tagged WayPoint under SpawnPoints; point 3 at (-200,0,0) sits inside a
        // wall box.
        var pts = new[] { (0, 200), (200, 200), (200, 0), (-200, 0) }.Select(p => At(Make<SphereCollider>("S", sp), p.Item1, 0, p.Item2).gameObject).ToArray();
        foreach (var p in pts) p.tag = "WayPoint";
        At(Make<BoxCollider>("Wall"), -200, 0, 0).transform.localScale = V(20, 20, 20);
        var a = Make<MoveTestScript>("A");
        a.flag_find_points_itself = true; a.name_movement_points = "SpawnPoints";
        Add<NavMeshAgent>(a).speed = 200;
        var w = Make<ObjectMoveBetweenPoints>("W");
        w.waypoints = pts.Take(2).ToArray(); w.speed = 1;
        var t = Make<ObjectMoveBetweenPointsWithTurns>("T");
        t.waypoints = w.waypoints; t.speed = 2; t.speed_turn = 5;
        var r = Make<RandomMoveBetweenPoints>("Rnd");
        Make<HumEnemyShot>("Gun", r.gameObject);
        var movers = new Component[] { a, w, t, r };
        var seq = new[] { "", "", "", "" }; // points each came within 31 of, in order
        // A mover counts as at a point within 31 units. An index is appended only when it differs
        // from the last one, so alternating between two points reads 0101.
        for (int i = 0; i < 900; i++)
        {
            Host.Frame();
            for (int m = 0; m < 4; m++)
            {
                int k = System.Array.FindIndex(pts, q => (q.transform.position - movers[m].transform.position).magnitude < 31);
                if (k >= 0 && !seq[m].EndsWith("" + k))
                    seq[m] += k;
            }
        }
        // The self-finding patroller reaches all four points, and the two fixed-list movers
        // alternate between the first two. The random mover visits only points 0 to 2.
        Assert.Equal("0123", string.Concat(seq[0].Order().Distinct()));
        Assert.StartsWith("0101", seq[1]);
        Assert.StartsWith("0101", seq[2]);
        Assert.Equal("012", string.Concat(seq[3].Order().Distinct()));
        Vector3 tAt = t.transform.position;
        Host.Frame(0.1f);
        // In one frame of 0.1 s the turning mover covers 20 units.
        Assert.Equal(20, (t.transform.position - tAt).magnitude, 1);
    }

    [Fact]
    public void TowersTurn()
    {
        var hero = Pt("Hero", null, 100, 50, 0); var tm = Make<TurretMove>("Turret");
        var body = (tm.Body = Make("Body")).transform;
        var guns = (tm.Guns = Make("Guns")).transform;
        tm.Aim = Pt("Aim", null, 0, 0, 10).gameObject;
        var tower = Make<AILookTower>("Tower").transform;
        // With attack distance 80, the enemy at (50,0,50), about 70.7 away, is in reach and the
        // one at (0,0,-90) is not. Yaw 45 points at the first.
        tower.GetComponent<AILookTower>().distanceToAttack = 80;
        var e = new[] { Pt("E", null, 50, 0, 50), Pt("E", null, 0, 0, -90) };
        e[0].tag = e[1].tag = "Enemy";
        var nav = Add<NavMeshAgent>(Make<TestNavMesh>("Nav"));
        Host.Seconds(1);
        Assert.Equal(45, tower.eulerAngles.y, 1);
        // The turret body and guns both turn to yaw 90, toward the hero at x 100.
        var turned = Quaternion.Euler(0, 90, 0);
        Assert.True(Quaternion.Angle(turned, body.rotation) + Quaternion.Angle(turned, guns.rotation) < 0.1f);
        Near(V(-6638, 311, 7308).normalized * 3.5f, nav.transform.position);
        e[0].position = V(-500, 0, 0); hero.position = V(0, 0, 9001);
        Host.Seconds(2.5f);
        Assert.Equal(270, tower.eulerAngles.y, 1);
        Assert.True(Quaternion.Angle(turned, body.rotation) < 0.1f);
        // At z -60 the second enemy comes within 80, and the tower turns to 180.
        e[1].position = V(0, 0, -60);
        Host.Seconds(1);
        Assert.Equal(180, tower.eulerAngles.y, 1);
        // Moving the hero to x -100 turns the body to yaw 270 within a single frame.
        hero.position = V(-100, 50, 0);
        Host.Frame();
        Assert.Equal(270, body.eulerAngles.y, 1);
    }
}
