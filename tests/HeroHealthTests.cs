/*
 * Parts holds the scene helpers that the gun, health and missile tests share: positioned objects
 * with optional cube colliders, moving bodies and 100-HP enemies. HeroHealthTests builds a hero
 * with an HP slider, a damage flash, an explosion prefab and a UIGame with win and lose panels. It
 * then checks bullet damage, regeneration, lifting above terrain and water, terrain contact damage
 * and how enemy shots and missiles end.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Parts;

/// <summary>Scene pieces the hero, gun and missile tests share.</summary>
static class Parts
{
	public static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

	public static T Put<T>(string name, Vector3 pos, float box = 0, GameObject parent = null) where T : Component
	{
		var go = new GameObject(name);
		// The position is set after parenting and is a world position, so the parent never offsets
		// it.
		go.transform.SetParent(parent?.transform);
		go.transform.position = pos;
		if (box > 0)
			go.AddComponent<BoxCollider>().size = Vector3.one * box;
		// Every GameObject already has a Transform, so Put<Transform> must reuse the existing
		// component rather than add a second one.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	public static T Fly<T>(string name, Vector3 pos, Vector3 velocity) where T : Component
	{
		var c = Put<T>(name, pos);
		// A zero velocity gives no direction to face, so the rotation is left as is.
		if (velocity != Vector3.zero)
			c.transform.forward = velocity;
		c.gameObject.AddComponent<SphereCollider>();
		c.gameObject.AddComponent<Rigidbody>().velocity = velocity;
		return c;
	}

	public static EnemyStats_v2 Enemy(Vector3 pos, float size)
	{
		var e = Put<EnemyStats_v2>("Enemy", pos, size);
		e.tag = "Enemy";
		e.max_hp = 100;
		return e;
	}
}

public class HeroHealthTests : World
{
	UIGame ui;

	/// <summary>
	/// The hero gets a 20-unit box and a UIGame whose lose panel tests read after a death.
	/// </summary>
	HeroStats Hero(float y = 0)
	{
		var h = Put<HeroStats>("Hero", V(0, y, 0), 20);
		h.tag = "Hero";
		h.gameObject.AddComponent<Rigidbody>();
		h.hpValue = Make<Slider>("HP").gameObject;
		h.dmg_UI = Make("Flash");
		h.selfExplose = Host.Prefab("Boom");
		ui = Make<UIGame>("UI");
		ui.WinPanel = Make("Win");
		ui.LosePanel = Make("Lose");
		h.ui = ui.gameObject;
		return h;
	}

	static BoxCollider Ground(float top)
	{
		// A 1000-unit box centred 500 below top puts its upper face at top; Ground(50) is centred
		// at y = -450.
		var t = Put<BoxCollider>("Terrain", V(0, top - 500, 0), 1000);
		t.tag = "Terrain";
		return t;
	}

	static Enemy_Bullet Shot(int damage, float speed, float z)
	{
		var b = Fly<Enemy_Bullet>("Shot", V(0, 0, z), V(0, 0, speed));
		b.damage = damage;
		return b;
	}

	[Fact]
	public void ShotsHurtOnceFlashAndKillLosingTheLevel()
	{
		var h = Hero();
		var shot = Shot(30, 100, -35);
		var slow = Shot(30, 10, -45);
		// Only one 30-damage hit lands although both shots are gone by 0.3 s: HP 70 and slider
		// 70/100 = 0.7.
		Host.Frames(2, 0.05f);
		Assert.Equal((70, 0.7f, true), (h.HP, h.hpValue.GetComponent<Slider>().value, h.dmg_UI.activeSelf));
		Host.Frames(4, 0.05f);
		Assert.Equal((70, false), (h.HP, h.dmg_UI.activeSelf));
		Assert.True(shot == null && slow == null);

		// 80 damage exceeds the remaining 70, so the hero is switched off, Boom spawns and the
		// level is lost.
		Shot(80, 100, -35);
		Host.Frames(2, 0.05f);
		Assert.False(h.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("Boom(Clone)"));
		Assert.True(ui.LosePanel.activeSelf && !ui.WinPanel.activeSelf);
	}

	[Fact]
	public void RegenNeedsUpgradeAndWaitsTwoSeconds()
	{
		PlayerPrefs.SetInt("lvlReg", 1);
		var h = Hero();
		h.reg_HP = 8;
		// This frame lets the first hero start while lvlReg is 1, before the key is reset for the
		// plain hero.
		Host.Frame();
		PlayerPrefs.SetInt("lvlReg", 0);
		var plain = Hero(100);
		plain.reg_HP = 8;
		Host.Frame();
		h.Damage(10);
		plain.Damage(10);
		Host.Seconds(1.9f);
		// 1.9 s after the hit, nothing has healed yet. By 2.1 s HP is 92 and by 3.1 s it is 94.
		// The plain hero stays at 90.
		Assert.Equal(90, h.HP);
		Host.Seconds(0.2f);
		Assert.Equal(92, h.HP);
		Host.Seconds(1);
		Assert.Equal((94, 90), (h.HP, plain.HP));
	}

	[Fact]
	public void LiftedAboveHigherTerrainAndShownWaterOnly()
	{
		var h = Hero(10);
		var ground = Ground(50);
		Host.Frame();
		// The hero ends 25 above the terrain top: 50 + 25 = 75. Lowering the terrain afterwards
		// does not drop it back.
		Assert.Equal(75, h.transform.position.y, 3);
		ground.transform.position -= V(0, 20, 0);
		Host.Frame();
		Assert.Equal(75, h.transform.position.y, 3);

		foreach (var (level, lifted) in new[] { (2, 65f), (6, 12f) })
		{
			Host.NewWorld();
			MApplication.CurrentLevel = level;
			h = Hero(12);
			Put<WaterScript>("Water", V(0, 40, 0));
			Host.Frame();
			// On level 2 the water at y = 40 lifts the hero to 40 + 25 = 65. On level 6 the water
			// is ignored and the hero stays at 12.
			Assert.Equal(lifted, h.transform.position.y, 3);
		}
		Host.NewWorld();
		h = Hero(12);
		Host.Frame();
		Assert.Equal(12, h.transform.position.y, 3);
	}

	[Fact]
	public void TerrainCostsThreeThenFiveEvery1_5sInside()
	{
		var h = Hero(10);
		// A trigger skin of radius 15 around the hero at y = 10 reaches down to y = -5, past the
		// ground top at 0.
		var skin = Put<SphereCollider>("Skin", V(0, 0, 0), 0, h.gameObject);
		skin.radius = 15;
		skin.isTrigger = true;
		skin.gameObject.AddComponent<ChildCollisionEnter>();
		Ground(0);
		Host.Frames(2);
		// First contact costs 3 HP. Later charges of 5 land at about 1.6 s and 3.2 s, with none in
		// between.
		Assert.Equal(97, h.HP);
		Host.Seconds(1.6f);
		Assert.Equal(92, h.HP);
		Host.Seconds(1.3f);
		Assert.Equal(92, h.HP);
		Host.Seconds(0.3f);
		Assert.Equal(87, h.HP);
	}

	[Fact]
	public void EnemyBulletAndMissileContacts()
	{
		var h = Hero();
		var exp = Ground(-50).gameObject.AddComponent<ExpGenerator>();
		exp.exp = Host.Prefab("Exp");
		exp.exp3 = Host.Prefab("Exp3");
		var bad = Fly<BadBulletCollisions1>("Bad", V(0, -45, 30), V(0, -100, 0));
		bad.Explos = Host.Prefab("Fire");
		var onHero = Fly<BadBulletCollisions1>("Bad", V(-5, 0, 0), Vector3.zero);
		var rocket = Fly<MissileSuicide>("Rocket", V(5, 0, 0), Vector3.zero);
		var shotDown = Fly<MissileSuicide>("Rocket", V(40, 0, 0), Vector3.zero);
		// The smart missile falls into a 5-unit GoodBullet trigger, and the rocket at x = 40 sits
		// inside a 50-unit one.
		var smart = Fly<MissileSuicide>("SmartMissle", V(70, -45, 0), V(0, -100, 0));
		smart.tag = "SmartMissile";
		foreach (var (x, r) in new[] { (40f, 50f), (70f, 5f) })
		{
			var good = Put<SphereCollider>("Good", V(x, -45, 0));
			good.tag = "GoodBullet";
			good.isTrigger = true;
			good.radius = r;
		}
		Host.Seconds(0.5f);
		Assert.True(bad == null && shotDown == null && smart == null);
		Assert.NotNull(GameObject.Find("Fire(Clone)"));
		// Contacts at the hero's position destroy neither body and cost no HP.
		Assert.True(onHero != null && rocket != null && h.HP == 100);
		// Exp spawns where the shot-down rocket was, and Exp3 spawns at the smart missile's x.
		Assert.Equal(V(40, 0, 0), GameObject.Find("Exp(Clone)").transform.position);
		Assert.Equal(70, GameObject.Find("Exp3(Clone)").transform.position.x, 3);
	}
}
