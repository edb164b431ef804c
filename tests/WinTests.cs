/*
 * Checks how a level ends. WinScript in Center watches enemies and, once they are gone, opens
 * UIGame's win panel, shows stars, pays money and turns off firing, the cursor and the minimap.
 * Scene builds that UI side for the first three tests. Firing reads New_Shot's private fire_flag
 * by reflection, and StarsShown lists which stars are active. Timer seconds set the stars when
 * enemies are found by tag, and a boss level waits for its main enemy.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WinTests : World
{
    WinScript win;
    UIGame ui;
    Timer timer;
    New_Shot gun;
    CursorMove cursor;
    GameObject map;

    /// <summary>A level's UI side: Center, Timer (its tip already hidden), UIGame, the hero's gun, the cursor and the minimap.</summary>
    void Scene()
    {
        win = Make<WinScript>("Center");
        timer = Make<Timer>("Timer");
        // Timer and WinScript share one Text object.
        timer.timer = win.timer = Make<Text>("TimerText").gameObject;
        timer.tip = Make("Tip");
        // The tip is hidden so the timer runs from the start, as the last test shows.
        timer.tip.SetActive(false);
        ui = Make<UIGame>("UI");
        ui.WinPanel = Make("WinPanel");
        ui.LosePanel = Make("LosePanel");
        ui.Stars = Enumerable.Range(1, 3).Select(i => Make("Star" + i)).ToArray();
        // Both panels start hidden, so an active panel means the level opened it.
        ui.WinPanel.SetActive(false);
        ui.LosePanel.SetActive(false);
        win._UI = ui;
        gun = Make<New_Shot>("Gun", Make("Hero"));
        gun.AIM = Make("AIM");
        cursor = Make<CursorMove>("Cursor");
        (cursor.txt_x, cursor.txt_y, cursor.txt_w, cursor.txt_z) = (Make<Text>("X"), Make<Text>("Y"), Make<Text>("W"), Make<Text>("Z"));
        map = Make<KGFMapSystem>("KGFMapSystem").gameObject;
        // Money awards are checked as ranges above this 100.
        PlayerPrefs.SetInt("Money", 100);
    }

    bool Firing => (bool)typeof(New_Shot).GetField("fire_flag", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gun);

    bool[] StarsShown => ui.Stars.Select(s => s.activeSelf).ToArray();

    [Fact]
    public void LastSpawnedEnemyLostWinsOnceWithStarsMoneyAndControlsOff()
    {
        Random.seed = 3;
        Scene();
        var enemy = Make("Enemy");
        var points = Make("SpawnPoints");
        for (int i = 0; i < 3; i++)
            Make("Point", points).transform.position = new Vector3(10 * i, 0, 0);
        var spawner = Make<SpawnHuman>("Spawner");
        (spawner.spawn_points, spawner.object_to_spawn, spawner.object_with_win_script) = (points, Host.Prefab("Soldier"), win.gameObject);
        (spawner.max_one_time_count, spawner.little_pause_value) = (3, 1);
        Host.Frame();
        gun.FireButtonOn();

        Object.Destroy(enemy.transform.GetChild(0).gameObject);
        Host.Frames(3);
        // After only one enemy is lost, there is no win yet.
        Assert.False(ui.WinPanel.activeSelf);
        Object.Destroy(enemy.transform.GetChild(0).gameObject);
        Host.Frames(2);

        Assert.True(ui.WinPanel.activeSelf);
        Assert.False(ui.LosePanel.activeSelf);
        Assert.Equal(3, win.starsCount);
        Assert.Equal(new[] { true, true, true }, StarsShown);
        // At level 1 with three stars, the award is expected between 1649/2 and (1649 + 299)/2.
        Assert.InRange(PlayerPrefs.GetInt("Money"), 100 + 1649 / 2, 100 + (1649 + 299) / 2);
        Assert.False(Firing);
        Assert.False(cursor.enabled);
        Assert.False(map.activeSelf);

        int money = PlayerPrefs.GetInt("Money");
        // A further second after resuming pays nothing more, because the win is handled only once.
        GameplayUtils.ResumeGame();
        Host.Seconds(1);
        Assert.Equal(money, PlayerPrefs.GetInt("Money"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TaggedEnemiesGoneGiveStarsByTimerTime()
    {
        // timer seconds, stars, money award range at level 5
        foreach (var (seconds, stars, min) in new[] { (310, 2, 2598 / 2), (330, 1, 1898 / 2) })
        {
            Host.NewWorld();
            MApplication.CurrentLevel = 5;
            Scene();
            win.flag_enemy_static = true;
            var foes = new[] { Make("Tank"), Make("Boat") };
            foreach (var foe in foes)
                foe.tag = "Enemy";

            // The timer runs to the given seconds in quarter-second steps.
            Host.Seconds(seconds + 0.25f, 0.25f);
            Assert.Equal(seconds, timer.return_int_time());
            Object.Destroy(foes[0]);
            Host.Frames(2, 0.25f);
            Assert.False(ui.WinPanel.activeSelf);
            Object.Destroy(foes[1]);
            Host.Frames(2, 0.25f);

            Assert.True(ui.WinPanel.activeSelf);
            Assert.Equal(stars, win.starsCount);
            // The first star always shows, the second only with 2 stars, and the third at neither
            // time: 310 s gives 2 stars and 330 s gives 1.
            Assert.Equal(new[] { true, stars > 1, false }, StarsShown);
            // The award may be up to 150 above its minimum.
            Assert.InRange(PlayerPrefs.GetInt("Money"), 100 + min, 100 + min + 150);
        }

        // A loss shows the lose panel and hides the win panel, even after a win.
        ui.Complete(false, 1);
        Assert.True(ui.LosePanel.activeSelf);
        Assert.False(ui.WinPanel.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BossLevelWaitsForMainEnemy()
    {
        Scene();
        Make<Start_>("Start").lvl = 3;
        var boss = Make<Turn_boss_on>("MainEnemy").gameObject;
        Host.Seconds(1);
        // Add and then Remove bring the count back, yet there is no win while the main enemy
        // lives.
        win.Add();
        win.Remove();
        Host.Frame();
        Assert.False(ui.WinPanel.activeSelf);

        Object.Destroy(boss);
        Host.Frames(2);
        Assert.True(ui.WinPanel.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TimerStartsWhenTipHidesAndCountsMinutes()
    {
        timer = Make<Timer>("Timer");
        var text = Make<Text>("TimerText");
        (timer.timer, timer.tip) = (text.gameObject, Make("Tip"));
        Host.Seconds(2);
        // While the tip is shown, the timer stays at 0:00.
        Assert.Equal("0:00", text.text);

        timer.tip.SetActive(false);
        Host.Frame(0.25f);
        Host.Seconds(61.5f, 0.25f);
        // 61.5 s after the tip hides, the text shows minutes and then seconds, and return_int_time
        // gives 61.
        Assert.StartsWith("1:1.", text.text);
        Assert.Equal(61, timer.return_int_time());
    }
}
