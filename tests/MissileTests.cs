/*
 * Tests the hero's missile launcher and its flare decoys. Launcher hangs a MissleShot under a hero
 * body, with its own camera, aim marker, button image and a missile prefab that explodes into
 * Fire. Decoys builds a FakeTarget with a cooldown of 10, a pause of 1 and a speed of 10. The
 * tests check where missiles fly and whom they hurt, the button cooldown fill, decoy counts and
 * lifetimes, and how infrared missiles raise the alarm and are drawn to a decoy.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Parts;

public class MissileTests : World
{
	GameObject hero;

	MissleShot Launcher()
	{
		hero = Put<Rigidbody>("Hero", Vector3.zero, 30).gameObject;
		var m = Put<MissleShot>("Launcher", V(0, -10, 0), 0, hero);
		m.Camera_ = Put<Transform>("Camera", V(0, 0, -20)).gameObject;
		m.AIM = Put<Transform>("AIM", V(0, 0, 20), 1).gameObject;
		m.MissileBotton = Make<Image>("MissileButton").gameObject;
		m.speed = 300;
		m.Missile = Host.Prefab("Missile");
		m.Missile.tag = "Missile";
		m.Missile.AddComponent<Rigidbody>();
		m.Missile.AddComponent<SphereCollider>();
		m.Missile.AddComponent<GoodMissleSusicide>().Explosion = Host.Prefab("Fire");
		return m;
	}

	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	[Fact]
	public void MissileHitsAimPointPastBorderSplashesAndCools()
	{
		PlayerPrefs.SetInt("lvlMissile", 2);
		var m = Launcher();
		// The wall is nested two levels under a root named Border and carries the Border tag.
		Put<Transform>("Wall", V(0, 0, 100), 40, Make("Side", Make("Border"))).tag = "Border";
		Put<Transform>("ShotArea", V(0, 0, 150), 4);
		Put<Transform>("Rock", V(0, 0, 300), 20);
		var near = Enemy(V(30, 0, 285), 4);
		var far = Enemy(V(80, 0, 285), 4);
		Host.Frame();
		m.MissleShot_();
		Host.Frame();
		// The rock's near face is at 300 - 10 = 290 and the launcher sits 10 below, so the missile
		// flies along (0, 10, 290).
		Assert.Equal(0, Vector3.Angle(Tagged("Missile")[0].rigidbody.velocity, V(0, 10, 290)), 2);
		Host.Seconds(1.6f);
		// The blast takes 30 from the enemy 30 units off the line but does not reach the one 80
		// units off.
		Assert.Equal(new[] { 70, 100 }, new[] { near.cur_hp, far.cur_hp });
		Assert.Empty(Tagged("Missile"));
		Assert.NotNull(GameObject.Find("Fire(Clone)"));
		Assert.Equal(0.25f, m.MissileBotton.GetComponent<Image>().fillAmount, 2);
		// The launcher is still cooling down, so this call fires nothing; 4.9 s later a shot is
		// allowed again.
		m.MissleShot_();
		Assert.Empty(Tagged("Missile"));
		Host.Seconds(4.9f);
		m.MissleShot_();
		Assert.Single(Tagged("Missile"));
	}

	[Fact]
	public void MissileFliesAheadOrAtChosenTarget()
	{
		PlayerPrefs.SetInt("lvlMissile", 5);
		var m = Launcher();
		foreach (var far in new[] { hero, m.Camera_, m.AIM })
			far.transform.position += V(8000, 0, 0);
		Host.Frame();
		m.MissleShot_();
		// With everything moved 8000 along x, the missile still flies at speed 300 toward a point
		// 7980 ahead and 10 up.
		Assert.True((Tagged("Missile")[0].rigidbody.velocity - V(0, 10, 7980).normalized * 300).magnitude < 0.1f);
		m.flag_is_target = true;
		m.target_from_aim = Put<Transform>("Target", V(8100, 0, 100)).gameObject;
		Host.Seconds(1.1f);
		m.MissleShot_();
		// With a chosen target, the direction is target minus launcher: (8100,0,100) -
		// (8000,-10,0) = (100,10,100).
		Assert.Equal(0, Vector3.Angle(Tagged("Missile")[1].rigidbody.velocity, V(100, 10, 100)), 2);
	}

	FakeTarget Decoys(GameObject parent = null)
	{
		var ft = Put<FakeTarget>("Decoys", Vector3.zero, 0, parent);
		ft.CD = 10;
		ft.pause_ = 1;
		ft.speed = 10;
		ft.FakeTarget_ = Host.Prefab("Flare");
		ft.FakeTarget_.tag = "FakeTarget";
		ft.FakeTarget_.AddComponent<Rigidbody>();
		ft.FakeTarget_.AddComponent<SphereCollider>();
		ft.FakeTargetBotton = Make<Image>("DecoyButton").gameObject;
		ft.txt_count = Make<Text>("Count");
		return ft;
	}

	[Fact]
	public void DecoysCountCoolDownAndLast8s()
	{
		var ft = Decoys();
		Host.Frames(2);
		Assert.Equal("3", ft.txt_count.text);
		for (int i = 0; i < 4; i++)
			ft.ShotFakeTarget();
		Host.Frame();
		Assert.Equal("0", ft.txt_count.text);
		Assert.Equal(3, Tagged("FakeTarget").Length);
		Assert.Equal(V(10, 0, 10), Tagged("FakeTarget")[0].rigidbody.velocity);
		Host.Seconds(3);
		Assert.Equal(0.3f, ft.FakeTargetBotton.GetComponent<Image>().fillAmount, 1);
		Host.Seconds(5.1f);
		// Decoys are gone by 8.1 s and the count is back to 3 by 10.1 s.
		Assert.Empty(Tagged("FakeTarget"));
		Host.Seconds(2);
		Assert.Equal("3", ft.txt_count.text);
	}

	[Fact]
	public void InfraredAlarmWhileFlyingAndDecoyTakesOver()
	{
		PlayerPrefs.SetInt("lvlFakeTarget", 1);
		Launcher();
		var center = Make<AlarmInfMissile>("Center");
		center.Alarm = Make("Alarm");
		var ft = Decoys(hero);
		InfraredMissileMoving Infrared()
		{
			var ir = Put<SphereCollider>("Infrared", V(0, 300, 400));
			ir.isTrigger = true;
			var moving = ir.gameObject.AddComponent<InfraredMissileMoving>();
			moving.speed_fly = 3;
			moving.speed_turn = 5;
			return moving;
		}
		var missile = Infrared();
		Host.Frames(60);
		// After 60 frames the infrared trigger's radius is 150 and the missile points within 10°
		// of the hero at the origin.
		Assert.Equal(150, missile.GetComponent<SphereCollider>().radius);
		Assert.True(center.Alarm.activeSelf);
		Assert.InRange(Vector3.Angle(missile.transform.forward, -missile.transform.position), 0, 10);
		ft.ShotFakeTarget();
		Host.Seconds(2.5f);
		// Drawn to the decoy, it blows up there while the decoy still burns.
		Assert.True(missile == null && Tagged("FakeTarget").Length == 1);
		Assert.Equal(0, center.AlarmFlag);
		Host.Frame();
		Assert.False(center.Alarm.activeSelf);
		var next = Infrared();
		Host.Frames(2);
		Assert.True(center.Alarm.activeSelf);
		Vector3 at = next.transform.position;
		Host.Frame(0.1f);
		// The next missile covers 30 units in 0.1 s, which is 300 units per second.
		Assert.Equal(30, (next.transform.position - at).magnitude, 1);
	}
}
