/*
 * Tests the hero's weapons by building small scenes from plain GameObjects, stepping time through
 * Host and then checking bullets, hit points, UI objects and sounds. Gun assembles a complete
 * shooter: camera, hero body, aim marker, red aim marker and a bullet prefab. It keeps the hero
 * and bullet in fields so a test can still change them after the call. PlayerPrefs levels set
 * before Gun are the upgrades the weapon reads. Shots gathers the velocities of every object
 * tagged GoodBullet, which is how most tests see what was fired and where. The last three tests
 * drive other weapon and bullet scripts without Gun.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Parts;

public class HeroGunTests : World
{
	/// <summary>
	/// Both fields are set only by Gun and stay null in tests that never call it.
	/// </summary>
	GameObject hero;
	GoodBulletv2 bullet;

	New_Shot Gun(float y = -1)
	{
		// Every Gun-built weapon fires at attack speed level 5, so the shot and damage counts
		// below assume that level.
		PlayerPrefs.SetInt("lvlGun_attack_speed", 5);
		var cam = Put<Camera>("Camera", V(0, 0, -20));
		// The tag lets Camera.main find this camera, which KeysMoveMouseFiresCursorFollows relies
		// on.
		cam.tag = "MainCamera";
		hero = Put<front_back_move>("Hero", Vector3.zero, 30).gameObject;
		hero.AddComponent<Rigidbody>();
		// The gun is parented to the hero and sits y units below it. The AudioSource comes first
		// so tests can count played sounds on g.audio.
		var g = Put<AudioSource>("Gun", V(0, y, 0), 0, hero).gameObject.AddComponent<New_Shot>();
		g.Camera = cam.gameObject;
		g.Object_parent_with_collider = hero;
		g.speed = 500;
		g.flag_pause_from_player_prefs = g.flag_aim_range_from_player_prefs = true;
		g.AIM = Put<Transform>("AIM", V(0, 0, 20), 1).gameObject;
		// The aim marker gets a 1-unit box collider, set as a trigger so it never blocks shots.
		g.AIM.collider.isTrigger = true;
		Put<Transform>("aim_helper", V(0, 0, 20), 0, g.AIM);
		g.AIM_red = Make("AIM_red");
		// The red marker starts hidden so tests can see it switch on when a target is aimed at.
		g.AIM_red.SetActive(false);
		// The bullet component is added to the prefab itself, so every shot carries it with the
		// settings below.
		bullet = Host.Prefab("Bullet").AddComponent<GoodBulletv2>();
		g.Missile = bullet.gameObject;
		g.Missile.tag = "GoodBullet";
		// This is the same layer the glass box uses in AimRangeLayer11AndToAim.
		g.Missile.layer = 11;
		g.Missile.AddComponent<Rigidbody>();
		g.Missile.AddComponent<SphereCollider>();
		bullet.dmg_from_PlayerPrefs = true;
		bullet.prefab_hit_sound = Host.Prefab("Hit");
		return g;
	}

	/// <summary>
	/// Each box has a 10-unit collider, so its near face lies 5 units before z; a box at 300 is met
	/// at z = 295.
	/// </summary>
	static GameObject Box(string name, float z, float x = 0) => Put<Transform>(name, V(x, 0, z), 10).gameObject;

	/// <summary>
	/// Tests index the result as the first and second shot.
	/// </summary>
	static Vector3[] Shots() => GameObject.FindGameObjectsWithTag("GoodBullet").Select(s => s.rigidbody.velocity).ToArray();

	[Fact]
	public void HeldFireHitsAimedEnemyAtUpgradedRateAndDamage()
	{
		PlayerPrefs.SetInt("lvlGun_dmg", 3);
		var g = Gun();
		var e = Enemy(V(0, 0, 200), 10);
		g.FireButtonOn();
		Host.Frames(60, 0.02f);
		g.FireButtonOff();
		Host.Frames(50, 0.02f);
		Assert.True(g.AIM_red.activeSelf);
		Assert.Equal(75, e.cur_hp);
		// Unity names a GameObject made without a name "New Game Object", so this asserts that no
		// unnamed object was left behind.
		Assert.Null(GameObject.Find("New Game Object"));
	}

	[Fact]
	public void AimRangeLayer11AndToAim()
	{
		// At aim range level 1, an enemy at z = 540 is out of reach and one at 500 is in reach.
		PlayerPrefs.SetInt("lvlGun_aim_range", 1);
		var g = Gun();
		var e = Enemy(V(0, 0, 540), 10);
		var toAim = Put<Transform>("ToAim", V(20, 0, 540), 0, e.gameObject);
		var glass = Box("Glass", 100);
		glass.layer = 11;
		// The enemy has not moved yet, so the red marker must stay off.
		Host.Frame();
		Assert.False(g.AIM_red.activeSelf);
		e.transform.position = V(0, 0, 500);
		g.FireButtonOn();
		Host.Frame(0.02f);
		Assert.True(g.AIM_red.activeSelf);
		// The shot heads for the ToAim child, 20 units to the side, and not for the enemy's
		// centre; the tolerance is 2 decimal places.
		Assert.Equal(0, Vector3.Angle(Shots()[0], toAim.position - g.transform.position), 2);
		// On layer 11 the glass did not stop aiming; on layer 0 it blocks the line, so the red
		// marker turns off.
		glass.layer = 0;
		Host.Frame();
		Assert.False(g.AIM_red.activeSelf);
	}

	[Fact]
	public void UntargetedShotsGoToNearestAimPointElseAhead()
	{
		// The fixed seed makes the spray offsets repeatable.
		Random.seed = 3;
		var g = Gun(-40);
		// The gun is turned to face +x, yet both expected shots still travel along +z.
		g.transform.rotation = Quaternion.Euler(0, 90, 0);
		g.spray_.flag_is_spray_ = true;
		g.spray_.spray_multipler = 5;
		Box("Border", 100).tag = "Border";
		Box("ShotArea", 150);
		var rock = Box("Rock", 300);
		g.FireButtonOn();
		Host.Frame(0.02f);
		// The first shot aims at the rock's near face: from the gun at y = -40 to (0, 0, 295)
		// gives (0, 40, 295). Spray must push it at least 0.01° and at most 1.5° off.
		Assert.InRange(Vector3.Angle(Shots()[0], V(0, 40, 295)), 0.01f, 1.5f);
		Object.Destroy(rock);
		Host.Frames(13, 0.02f);
		// Without the rock, the second shot goes straight for a point at z = 380, within 0.1°.
		Assert.InRange(Vector3.Angle(Shots()[1], V(0, 40, 380)), 0, 0.1f);
		// Two sounds confirm exactly two shots in 0.28 s of held fire.
		Assert.Equal(2, g.audio.played.Count);
		Assert.Null(GameObject.Find("New Game Object"));
	}

	[Fact]
	public void BarrelsFireHomingBullets()
	{
		PlayerPrefs.SetInt("lvlGun_aim_lerp_speed", 2);
		var g = Gun();
		bullet.flag_degrees_from_player_prefs = true;
		g.flag_more_then_one_barrel = g.flag_need_to_aim = true;
		g.offset_multiplier = 2;
		// The barrels sit at world x = -5 and 5, y = -1.
		g.barrel_array = new[] { -5, 5 }.Select(x => Put<Transform>("Barrel", V(x, -1, 0), 0, g.gameObject).gameObject).ToArray();
		var e = Enemy(V(0, 0, 200), 10);
		g.FireButtonOn();
		Host.Frame(0.02f);
		g.FireButtonOff();
		var first = Shots();
		Assert.Equal(2, first.Length);
		// The line from the barrel at x = -5 to the enemy's centre is (0,0,200) - (-5,-1,0) =
		// (5,1,200).
		Assert.Equal(0, Vector3.Angle(first[1], V(5, 1, 200)), 2);
		e.transform.position = V(150, 0, 200);
		// The enemy moves 150 units to the side, so over 8 frames the homing bullet must turn
		// about 4° from its first heading. first holds copies of the earlier velocities.
		Host.Frames(8, 0.02f);
		Assert.Equal(4, Vector3.Angle(first[0], Shots()[0]), 1);
	}

	[Fact]
	public void BulletEffectsAndExpiry()
	{
		var shells = new[] { 0, 100, 200, 300 }.Select(x =>
		{
			// Four shells at x = 0, 100, 200 and 300 fly along +z at 500, meeting the terrain box,
			// the Water_back box, the ship and nothing, in that order.
			var b = Fly<GoodBulletv2>("Shell", V(x, 0, 0), V(0, 0, 500));
			b.your_damage_done = 7;
			b.prefab_terrain_hit = Host.Prefab("Dust");
			b.prefab_water_hit = Host.Prefab("Splash");
			b.prefab_hit_sound = Host.Prefab("Hit");
			b.ship_explos = Host.Prefab("Blast");
			return b;
		}).ToArray();
		Box("Terrain", 100).tag = "Terrain";
		Box("Water_back", 100, 100).tag = "Terrain";
		var ship = Enemy(V(200, 0, 100), 10);
		ship.enemy_type = "Ship";
		Host.Seconds(1);
		foreach (string made in new[] { "Splash", "Hit", "Blast" })
			Assert.NotNull(GameObject.Find(made + "(Clone)"));
		// Dust appears on the terrain box's near face: 100 - 5 = 95.
		Assert.Equal(95, GameObject.Find("Dust(Clone)").transform.position.z, 3);
		// The ship loses the shell's 7 damage: 100 - 7 = 93.
		Assert.Equal(93, ship.cur_hp);
		// Unity's == reports destroyed objects as null. Only the shell that hit nothing survives
		// the first second, and it is gone by 10.1 s.
		Assert.Equal(new[] { true, true, true, false }, shells.Select(s => s == null));
		Host.Seconds(9.1f);
		Assert.True(shells[3] == null);
	}

	[Fact]
	public void KeysMoveMouseFiresCursorFollows()
	{
		Gun();
		var cc = Make<comp_control>("Control");
		cc.Hero = hero;
		cc.Cursor = Make("Cursor");
		Input.Press("w");
		Host.Frames(2);
		// Holding w for two frames gives the hero a forward speed of 20; s gives -20.
		Assert.Equal(20, hero.rigidbody.velocity.z, 3);
		Input.Release("w");
		Input.Press("s");
		Host.Frames(2);
		Assert.Equal(-20, hero.rigidbody.velocity.z, 3);
		Input.Press("mouse 0");
		Host.Frame(0.02f);
		Input.Release("mouse 0");
		// One frame of mouse button, then 0.6 s of waiting, must yield exactly one shot.
		Host.Frames(30, 0.02f);
		Assert.Single(Shots());
		Input.mousePosition = V(1280, 720, 0);
		Host.Seconds(2);
		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Precision 0 means the angle only has to round to 0 degrees.
		Assert.Equal(0, Vector3.Angle(cc.Cursor.transform.forward, r.origin + r.direction * 300), 0);
	}

	[Fact]
	public void FireGoodAlternatesSpreadShots()
	{
		Random.seed = 1;
		Make("havoc");
		var tip = Make("TipPanel");
		var f = Make<FireGood>("Gun");
		f.bullet = Host.Prefab("Shell");
		f.bullet.tag = "GoodBullet";
		// A kinematic body keeps spawned shells from being moved by physics.
		f.bullet.AddComponent<Rigidbody>().isKinematic = true;
		Host.Frame();
		f.ButtonFireOn();
		// Pressing fire must hide the tip panel.
		Assert.False(tip.activeSelf);
		Host.Frames(30, 0.02f);
		f.ButtonFireOff();
		Host.Frames(20, 0.02f);
		// Shots alternate between x = -8 and x = 0, four in 1 s.
		Assert.Equal(new float[] { -8, 0, -8, 0 }, GameObject.FindGameObjectsWithTag("GoodBullet").Select(s => s.transform.position.x));
		// Each velocity lies within 18 units of (0,0,450) but at least 0.1 away, so every shot is
		// spread a little.
		Assert.All(Shots(), v => Assert.InRange((v - V(0, 0, 450)).magnitude, 0.1f, 18));
	}

	[Fact]
	public void GunsSpendBulletsHalfASecondApart()
	{
		var stats = Make<HeroStats>("Hero");
		// Disabling HeroStats keeps its own update from changing the bullet count during the test.
		stats.enabled = false;
		stats.bullets = 2;
		var guns = Make<AudioSource>("Guns").gameObject.AddComponent<Guns>();
		guns.Hero = stats.gameObject;
		var text = Make<Text>("Count");
		guns.BulletValue = text.gameObject;
		guns.pointToShoot = Make("Muzzle");
		guns.bullet = Host.Prefab("Shell");
		guns.bullet.AddComponent<Rigidbody>();
		Host.Frame();
		guns.simple_shot();
		Host.Seconds(0.3f);
		// Fired 0.3 s after the first shot, this call spends nothing, so the counter still reads
		// 1.
		guns.simple_shot();
		Assert.Equal("1", text.text);
		Host.Seconds(0.25f);
		// At 0.55 s it is past the half-second gap, so the second bullet is spent. At 1.15 s none
		// are left, which gives 0 bullets and two sounds.
		guns.simple_shot();
		Host.Seconds(0.6f);
		guns.simple_shot();
		Assert.Equal((0, "0", 2), (stats.bullets, text.text, guns.audio.played.Count));
	}

	[Fact]
	public void GoodBulletCollisionsHitFoesAndTerrain()
	{
		PlayerPrefs.SetInt("lvlGun", 3);
		var shells = new[] { 0, 100, 200, 300, 400 }.Select(x =>
		{
			var b = Fly<GoodBulletCollisions>("Shell", V(x, 0, 0), V(0, 0, 500));
			// Shells at x = 300 and 400 use trigger colliders; the rest collide as solids.
			b.collider.isTrigger = x > 200;
			b.Explos = Host.Prefab("Fire");
			b.hit_ground_sound = Host.Prefab("Ricochet");
			return b.gameObject;
		}).ToArray();
		var foes = new[] { "Enemy", "Base", "Terrain", "Terrain", "Enemy" }.Select((tag, i) =>
		{
			var s = Put<AudioSource>("Foe", V(100 * i, 0, 100), 10);
			s.tag = tag;
			// Terrain foes get no EnemyStats, so foes[2] and foes[3] are null and are never read.
			if (tag == "Terrain")
				return null;
			var es = s.gameObject.AddComponent<EnemyStats>();
			es.HP = 100;
			return es;
		}).ToArray();
		Host.Seconds(1);
		// A solid shell takes 5 HP from an Enemy or a Base, while the trigger shell at x = 400
		// takes only 1.
		Assert.Equal(new float[] { 95, 95, 99 }, new[] { foes[0].HP, foes[1].HP, foes[4].HP });
		Assert.NotNull(GameObject.Find("Fire(Clone)"));
		Assert.NotNull(GameObject.Find("Ricochet(Clone)"));
		Assert.All(shells, s => Assert.True(s == null));
	}
}
