/*
 * Tests the enemy firing scripts. The cases cover a craft gun and cannon held by a pilot, turret
 * guns and a missile launcher, and a rifleman whose rounds hurt the hero. They also cover soldiers
 * and a zomby that shoot while moving. Rounds come from the Ammo prefab and are counted by tag,
 * while the hero, walls and gun yaw change between timed runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyShootingTests : EnemyWorld
{
    /// <summary>
    /// The ShotArea child sphere, radius 50, is placed at the hero's own world position, so it
    /// wraps the hero.
    /// </summary>
    static Transform Hero(float z)
    {
        var hero = Pt("Hero", null, 0, 0, z);
        At(Make<SphereCollider>("ShotArea", hero.gameObject), 0, 0, z).radius = 50;
        return hero;
    }

    [Fact]
    public void CraftGunFiresAndStopsWithHolder()
    {
        var hero = Hero(500);
        // Yaw 3 keeps the gun nearly on the hero at z 500, within max_distanse 600.
        var gun = At(Make<EnemyShotSituation>("Gun"), 0, 0, 0, 3);
        gun.max_distanse = 600;
        var shot = Add<EnemyShot>(gun);
        shot.max_pause = 1; shot.speed = 100; shot.bullet = Ammo();
        var cannon = At(Make<AIM_limited>("Cannon"), 50, 0, 0).transform;
        var pilot = Make<Shoter>("Pilot");
        pilot.my_gun = cannon.gameObject; pilot.my_gun2 = gun.gameObject;
        Host.Seconds(2.5f);
        // With max_pause 1, 2.5 seconds give three rounds, each moving along the gun's forward at
        // speed 100.
        Assert.Equal(3, Count());
        Near(gun.transform.forward * 100, Clone("Ammo").rigidbody.velocity);
        Faces(cannon, hero.position);
        // No rounds follow while the hero is at 700, past 600, while a wall blocks the line, or
        // while the gun yaws 30 away; the count stays at 3.
        hero.position = V(0, 0, 700);
        Host.Seconds(1);
        var wall = At(Make<BoxCollider>("Wall"), 0, 0, 200);
        wall.size = V(50, 50, 1);
        hero.position = V(0, 0, 500);
        Host.Seconds(1);
        Object.Destroy(wall);
        At(gun, 0, 0, 0, 30);
        Host.Seconds(1);
        Assert.Equal(3, Count());
        // Back at yaw 3 with a clear line, the gun fires a fourth round within half a second.
        At(gun, 0, 0, 0, 3);
        Host.Seconds(0.5f);
        Assert.Equal(4, Count());
        float yaw = cannon.eulerAngles.y;
        // Once the pilot is destroyed, the cannon keeps its yaw and settles at pitch 24. No more
        // rounds appear and the shooting scripts are switched off.
        Object.Destroy(pilot.gameObject); hero.position = V(0, 100, 500);
        Host.Seconds(2);
        Near(V(24, yaw, 0), cannon.localEulerAngles);
        Assert.Equal(4, Count());
        Assert.False(shot.enabled || shot.fireFlag == 1 || gun.enabled);
    }

    [Fact]
    public void TurretsFire()
    {
        var hero = Hero(500);
        Make("havoc");
        var mount = Make<BoxCollider>("Base");
        mount.size = V(100, 100, 100);
        // The turret gun sits inside a 100-unit base with a barrel box ahead of it. The log check
        // at the end requires that neither box name appears.
        var t = Add<EnemyShotTurret>(Make<EnemyShotSituationTurret>("Gun", mount.gameObject));
        (t.bullet = Ammo()).AddComponent<BadBulletCollisions1>();
        t.explos = Prefab("Flash", "Finish");
        At(Make<BoxCollider>("Barrel", mount.gameObject), 0, 0, 20).size = V(60, 60, 60);
        // The launcher is nested three levels under a mount at (20,0,-50) and aimed at the hero;
        // its Gun1 and Gun2 points sit at x 25 and 15.
        var l = Make<EnemyShotSituationTurret>("Launcher", Make("Head", Make("Tower", At(Make<BoxCollider>("Mount"), 20, 0, -50).gameObject)));
        l.transform.LookAt(hero.position);
        var g = Add<EnemyShotGoodTurret>(l);
        g.Missile = Ammo("SmartMissile"); g.explos = t.explos;
        Pt("Gun1", l.gameObject, 25, 0, -50);
        Pt("Gun2", l.gameObject, 15, 0, -50);
        Host.Seconds(1);
        // After one second one round exists and a flash appears at (0,0,45).
        Assert.Equal(1, Count());
        Near(V(0, 0, 45), Pos("Flash"));
        Host.Seconds(4.6f);
        Assert.Equal(2, Count());
        // Missiles come from alternating points, starting at Gun2 with x 15; about ten seconds in,
        // six exist.
        Assert.Equal(new float[] { 15, 25, 15 }, GameObject.FindGameObjectsWithTag("SmartMissile").Select(m => m.transform.position.x));
        Host.Seconds(5);
        Assert.Equal(6, Count("SmartMissile"));
        Assert.DoesNotMatch("Base|Barrel", log.ToString());
    }

    [Fact]
    public void RiflemanRoundsHurtHeroOnceEach()
    {
        var hero = At(Make<HeroStats>("Hero"), 0, 0, 240);
        Add<BoxCollider>(hero).size = V(20, 20, 20);
        hero.hpValue = Make<UnityEngine.UI.Slider>("HP").gameObject; hero.dmg_UI = Make("Flash");
        var body = At(Make<SphereCollider>("Body", hero.gameObject), 0, 0, 240);
        // The body sphere shares the hero's position and is tagged Hero on layer 11.
        body.tag = "Hero"; body.gameObject.layer = 11; body.radius = 10;
        var gun = Make<HumEnemyShotSituation>("Rifle"); gun.range = 400;
        var shot = Add<HumEnemyShot>(gun);
        shot.pouse_ = 1; shot.speed = 450; (shot.bullet = Ammo()).AddComponent<Enemy_Bullet>().damage = 9;
        Host.Seconds(0.1f);
        Near(V(0, 0, 450), Clone("Ammo").rigidbody.velocity);
        Host.Seconds(2.7f);
        // Three rounds of damage 9 each hit once, leaving 73 of 100 HP, and no round remains.
        Assert.Equal((100 - 3 * 9, 0), (hero.HP, Count()));
        // At z 500 the hero is past range 400, and no rounds exist after two seconds.
        hero.transform.position = V(0, 0, 500);
        Host.Seconds(2);
        Assert.Equal(0, Count());
    }

    static HumEnemyShot Soldier<T>(float x) where T : Component
    {
        var s = Make<T>("Soldier");
        var gun = Make<HumEnemyShotSituation>("Gun", s.gameObject);
        // The gun is made before the soldier is placed, so it moves with its parent.
        At(s, x, 0, 0);
        gun.range = 300;
        Add<Animator>(gun);
        var shot = Add<HumEnemyShot>(gun);
        shot.pouse_ = 1; shot.speed = 2; shot.bullet = Ammo();
        shot.bullet.layer = 0; // off the hero's layer: rounds do not block the sight ray
        return shot;
    }

    [Fact]
    public void SoldiersAndZombyFire()
    {
        var hero = At(Make<SphereCollider>("Hero"), 0, 0, 1000).transform;
        hero.tag = "Hero"; hero.gameObject.layer = 11;
        var h = Soldier<HumEnemyMove>(0); var r = Soldier<RandomMoveBetweenPoints>(-50);
        var mover = h.transform.parent;
        var move = mover.GetComponent<HumEnemyMove>();
        move.waypoints = new[] { Pt("W", null, 0, 0, 200).gameObject }; move.speed = 0.5f;
        var zs = Make<ZombyShot>("Zomby");
        zs.pouse_ = 0.5f; zs.speed = 3; zs.bullet = Ammo("Finish"); zs.dir = V(0, 0, 2);
        At(Make<BoxCollider>("Bush"), 50, 0, 125).size = V(10, 10, 10);
        Host.Seconds(1);
        // The mover walks toward its waypoint and is at z 50 after one second, with no rounds yet.
        Near(V(0, 0, 50), mover.position);
        Assert.Equal(0, Count());
        // fireFlag 1 starts the zomby firing, and the hero moves to (100,0,200).
        zs.fireFlag = 1; hero.position = V(100, 0, 200);
        Host.Seconds(2.5f);
        Assert.True(mover.position.z < 51);
        Near((hero.position - mover.position).normalized * 2, Clone("Ammo").rigidbody.velocity);
        // Six Respawn rounds now exist, the walking soldier has stopped near z 50, and both
        // soldiers face the hero.
        Assert.Equal(6, Count());
        Faces(mover, hero.position); Faces(r.transform.parent, hero.position);
        Assert.Equal(2, h.GetComponent<Animator>().GetInteger("State"));
        // pouse_ 0.5 over 2.5 seconds gives five zomby rounds. Each moves at dir (0,0,2) times
        // speed 3, which is (0,0,6).
        Assert.Equal(5, Count("Finish"));
        Near(V(0, 0, 6), GameObject.FindGameObjectsWithTag("Finish")[0].rigidbody.velocity);
    }
}
