// Plays one level end to end, doing Unity's part: it builds the level's scene from the game's own
// scripts with their fields set as the scene file would, then runs frames and feeds the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

const int Level = 3;

// Sets the parent before the local position, so the position is taken relative to the parent; with
// no parent the object stays at the root and the local position is also its world position.
GameObject Add(string name, GameObject parent = null, Vector3 position = default)
{
    var go = new GameObject(name);
    go.transform.SetParent(parent?.transform);
    go.transform.localPosition = position;
    return go;
}

// Returns the component already on the object when there is one. That is why
// With<Text>(Label(...)) sets the Text that Label added instead of adding a second one.
T With<T>(GameObject go) where T : Component => go.GetComponent<T>() ?? go.AddComponent<T>();

GameObject Label(string name) => With<Text>(Add(name)).gameObject;

// Host.LevelBuilder calls this again each time a level load finishes, after the old root objects
// that are not kept have been destroyed.
void BuildLevel(int level)
{
    With<Start_>(Add("Start")).lvl = Level;

    // With its centre at y = -5 and a height of 10, the box's top face lies at y = 0. Its
    // 4000-unit sides around z = 500 span z from -1500 to 2500.
    var terrain = Add("Terrain", null, new Vector3(0, -5, 500));
    terrain.tag = "Terrain";
    With<BoxCollider>(terrain).size = new Vector3(4000, 10, 4000);
    With<ExpGenerator>(terrain);

    var hero = Add("Hero", null, new Vector3(0, 60, 0));
    hero.tag = "Hero";
    With<Rigidbody>(hero);
    With<SphereCollider>(hero).radius = 8;
    var camera = Add("Main Camera", hero, new Vector3(0, 15, -60));
    camera.tag = "MainCamera";
    With<Camera>(camera);

    var cursor = Add("Cursor", hero);
    var aim = Add("AIM", null, new Vector3(0, 60, 200));
    // Two rows of three helpers, 25 units apart, with the top row at the AIM's own height.
    foreach (var offset in new[] { new Vector3(0, 0, 0), new Vector3(-25, 0, 0), new Vector3(25, 0, 0), new Vector3(0, -25, 0), new Vector3(-25, -25, 0), new Vector3(25, -25, 0) })
        Add("aim_helper", aim, offset);
    var keep = With<Keep_distance>(aim);
    keep.target = cursor;
    keep.range = 200;
    keep.speed = 5;
    var cursorMove = With<CursorMove>(cursor);
    cursorMove.for_rotatation = Add("for_rotation", cursor);
    cursorMove.txt_x = With<Text>(Label("txt_x"));
    cursorMove.txt_y = With<Text>(Label("txt_y"));
    cursorMove.txt_w = With<Text>(Label("txt_w"));
    cursorMove.txt_z = With<Text>(Label("txt_z"));

    var ui = Add("UI");
    var game = With<UIGame>(ui);
    game.WinPanel = Add("WinPanel", ui);
    game.LosePanel = Add("LosePanel", ui);
    // Both panels start inactive, so the main loop below runs until UIGame.Complete turns one of
    // them on.
    game.WinPanel.SetActive(false);
    game.LosePanel.SetActive(false);
    // Complete turns on the first `stars` of these, so 2 stars shows Star1 and Star2. The count at
    // the end reads activeSelf, which ignores the parent panel.
    game.Stars = Enumerable.Range(1, 3).Select(i => Add("Star" + i, game.WinPanel)).ToArray();

    var stats = With<HeroStats>(hero);
    stats.hpValue = With<Slider>(Add("HP", ui)).gameObject;
    stats.dmg_UI = Add("DamageFlash", ui);
    stats.ui = ui;
    stats.selfExplose = Host.Prefab("HeroExplosion");
    var move = With<front_back_move>(hero);
    move.speed_forward = 4;

    // A prefab is never woken or updated. The fields set here are what each copy made by
    // Host.Instantiate starts with, because Instantiate copies public fields.
    var bullet = Host.Prefab("GoodBullet");
    With<SphereCollider>(bullet).radius = 1;
    With<Rigidbody>(bullet);
    var goodBullet = With<GoodBulletv2>(bullet);
    goodBullet.dmg_from_PlayerPrefs = true;
    goodBullet.prefab_hit_sound = Host.Prefab("HitSound");

    var gun = Add("Gun", hero, new Vector3(0, -3, 10));
    With<AudioSource>(gun);
    var shot = With<New_Shot>(gun);
    shot.Missile = bullet;
    shot.speed = 300;
    shot.Camera = camera;
    shot.AIM = aim;
    shot.AIM_red = Add("AIM_red", aim);
    shot.Object_parent_with_collider = hero;
    shot.flag_pause_from_player_prefs = true;
    shot.flag_aim_range_from_player_prefs = true;

    var timerText = Label("TimerText");
    var tip = Add("TipPanel", ui);
    var timer = With<Timer>(Add("Timer"));
    timer.tip = tip;
    timer.timer = timerText;

    var center = Add("Center");
    var win = With<WinScript>(center);
    win._UI = game;
    win.timer = timerText;
    win.flag_enemy_static = true;
    With<AlarmInfMissile>(center).Alarm = Add("MissileAlarm", ui);

    Add("Enemy");
    var points = Add("SpawnPoints");
    foreach (var x in new[] { -60, -20, 20, 60 })
        Add("Point", points, new Vector3(x, 10, 420));
    var soldier = Host.Prefab("Soldier");
    // Copies keep this tag, and the prefab itself is never found, so only spawned soldiers are
    // collected by the main loop.
    soldier.tag = "Enemy";
    With<SphereCollider>(soldier).radius = 10;
    With<NavMeshAgent>(soldier);
    var enemyStats = With<EnemyStats_v2>(soldier);
    enemyStats.max_hp = 6;
    enemyStats.flag_need_to_destroy = true;
    enemyStats.enemy_type = "Soldier";
    With<MoveTestScript>(soldier);
    var spawner = With<SpawnHuman>(Add("Spawner"));
    spawner.spawn_points = points;
    spawner.object_to_spawn = soldier;
    spawner.max_one_time_count = 3;
    spawner.little_pause_value = 5;
    spawner.object_with_win_script = center;
    spawner.flag_put_spawn_points = true;

    var map = With<KGFMapSystem>(Add("KGFMapSystem"));
    var tips = With<TipScript>(Add("Tips"));
    tips.tip = tip;
    tips.cursor_ = cursor;
    tips.AIM_ = aim;
    tips.tip_wrong = Add("TipWrong", ui);
    tips.tip_norm = Add("TipNorm", ui);
    tips.tip_good = Add("TipGood", ui);
    tips.debug_txt = With<Text>(Label("DebugText"));
    tips.mini_map = map.gameObject;
}

// Silences log output. Script exceptions are still collected in Host.Errors, because Host adds
// each one there before it logs it.
Debug.Out = TextWriter.Null;
// NewWorld clears LevelBuilder and starts a build, so LevelBuilder must be set after it. The
// objects BuildLevel adds then wait for the first Frame to be woken.
Host.NewWorld();
Host.LevelBuilder = BuildLevel;
BuildLevel(Level);
Input.acceleration = new Vector3(0, -0.6f, -0.8f);
// Read before any frame runs, so the final line compares Money against the value it had before the
// level.
int moneyBefore = PlayerPrefs.GetInt("Money");
Host.Frame();
Console.WriteLine($"Level {MApplication.CurrentLevel}: the tip is up and the game is paused (time scale {Time.timeScale}).");

// The touch stays in Input.touches across the frames below and is cleared only once the tip panel
// can no longer be found.
Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(640, 360) } };
while (GameObject.Find("TipPanel") != null)
    Host.Frame();
Input.touches = new Touch[0];
Console.WriteLine($"A touch dismissed the tip: time scale {Time.timeScale}, minimap size {GameObject.Find("KGFMapSystem").GetComponent<KGFMapSystem>().GetMinimapSize()}.");

var hero = GameObject.Find("Hero");
// Calls the button handlers directly in place of pressing the on-screen buttons.
hero.GetComponent<front_back_move>().click_up();
hero.GetComponentInChildren<New_Shot>().FireButtonOn();
Console.WriteLine("The hero flies forward and holds fire.");

var ui = GameObject.Find("UI").GetComponent<UIGame>();
var enemies = new HashSet<GameObject>();
// 600 s of game time is 36000 frames at the default 1/60 s step with a time scale of 1.
while (!ui.WinPanel.activeSelf && !ui.LosePanel.activeSelf && Time.time < 600)
{
    Host.Frame();
    // Gathered every frame because killed enemies are destroyed and can no longer be found by tag;
    // the set keeps their references for the count.
    enemies.UnionWith(GameObject.FindGameObjectsWithTag("Enemy"));
}

// Under Unity's equality operator a destroyed GameObject compares equal to null, so this counts
// only the enemies still alive.
int alive = enemies.Count(e => e != null);
Console.WriteLine($"Enemies spawned: {enemies.Count}, killed: {enemies.Count - alive}.");
Console.WriteLine($"Hero HP: {hero.GetComponent<HeroStats>().HP}, time: {GameObject.Find("TimerText").GetComponent<Text>().text}.");
if (ui.WinPanel.activeSelf)
    Console.WriteLine($"Level won with {ui.Stars.Count(s => s.activeSelf)} stars. Money: {moneyBefore} -> {PlayerPrefs.GetInt("Money")}.");
else
    Console.WriteLine(ui.LosePanel.activeSelf ? "Level lost." : "The level did not end in 600 s of game time.");
// Prints at most the first three script errors.
foreach (Exception e in Host.Errors.Take(3))
    Console.Error.WriteLine("Script error: " + e.Message);
