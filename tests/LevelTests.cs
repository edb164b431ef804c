/*
 * Checks that the level number sets up the scene. The first test is table-driven: each row builds
 * a fresh world with a level switcher, five variant roots, four ship models, water, a boss and a
 * spawner. It then checks which objects are active just after start and that the quest text hides
 * after its 0.1 s pause. The second test checks the prefab switcher, which instantiates one of
 * three level prefabs and moves the players system onto that prefab's PlayerPlace. A last short
 * check covers MoveOnLvl on its own.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : World
{
    [Fact]
    public void LevelNumberPicksVariantQuestShipWaterBossAndSpawner()
    {
        // level, active variant (0 = training), quest, ship model, water, boss kept
        var levels = new (int, int, string, int, bool, bool)[]
        {
            (1, 0, "Train: Destroy three enemy vessel", 1, false, false),
            (2, 2, "Destroy all enemies", 1, true, false),
            (3, 3, "Destroy main vessel", 1, true, true),
            (6, 2, "Destroy all enemies", 2, false, false),
        };
        foreach (var (level, variant, quest, model, water, boss) in levels)
        {
            Host.NewWorld();
            // The start object's lvl chooses the level; the test then asserts that
            // MApplication.CurrentLevel matches it.
            Make<Start_>("Start").lvl = level;
            var win = Make<WinScript>("Center");
            var sw = Make<LvlSwitcher>("Switcher");
            var variants = Enumerable.Range(0, 5).Select(i => Make("Variant" + i)).ToArray();
            (sw.lvl0, sw.lvl1, sw.lvl2, sw.lvl3, sw.lvl4) = (variants[0], variants[1], variants[2], variants[3], variants[4]);
            sw.quest_text = Make<Text>("Quest");
            sw.quest_pause = 0.1f;
            var ship = Make<SpawnShip>("Ship");
            // The models are children of the ship object.
            var models = Enumerable.Range(1, 4).Select(i => Make("Model" + i, ship.gameObject)).ToArray();
            (ship.ship_lvl1, ship.ship_lvl2, ship.ship_lvl3, ship.ship_lvl4) = (models[0], models[1], models[2], models[3]);
            var sea = Make<WaterScript>("Water").gameObject;
            var mainEnemy = Make<Turn_boss_on>("MainEnemy").gameObject;
            var s3 = Make<Script_3>("Script");
            s3.Spawner = Make("Spawner");
            s3.Spawner.SetActive(false);
            Make<test6>("Test6");

            // 0.05 s is still inside the 0.1 s quest pause, so the quest text must be showing.
            Host.Seconds(0.05f);
            Assert.Equal(level, MApplication.CurrentLevel);
            for (int i = 0; i < 5; i++)
                Assert.Equal(i == variant, variants[i].activeSelf);
            for (int i = 0; i < 4; i++)
                Assert.Equal(i + 1 == model, models[i].activeSelf);
            Assert.Equal(quest, sw.quest_text.text);
            Assert.True(sw.quest_text.gameObject.activeSelf);
            Assert.Equal(water, sea.activeSelf);
            // Unity's != null is false once the boss object has been destroyed, which happens when
            // the row does not keep it.
            Assert.Equal(boss, mainEnemy != null);
            Assert.Equal(boss, win.flag_is_one_main_target);
            // The spawner stays off only on training level 1.
            Assert.Equal(level != 1, s3.Spawner.activeSelf);

            Host.Seconds(0.1f);
            Assert.False(sw.quest_text.gameObject.activeSelf);
            Assert.Empty(Host.Errors);
        }
        // The captured log must hold each level number followed by its type on the next line.
        Assert.Contains("lvl 1\nlvltype 0\n", log.ToString());
        Assert.Contains("lvl 6\nlvltype 1\n", log.ToString());
    }

    [Fact]
    public void PrefabLevelIsInstantiatedAndPlayersStandOnItsPlace()
    {
        foreach (var (start, level, expected, quest) in new[] { (1, 1, 1, "Train: Destroy three enemy vessel"), (2, 2, 2, "Destroy all enemies"), (0, 6, 3, "Destroy all enemies"), (7, 7, 1, "Destroy main vessel") })
        {
            Host.NewWorld();
            MApplication.CurrentLevel = level;
            // When start is 0, the level preset on MApplication (6) is kept. The other rows set it
            // through start.
            Make<Start_>("Start").lvl = start;
            var sw = Make<Lvl_Switcher_pref>("Switcher");
            var prefabs = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                prefabs[i] = Host.Prefab("Level" + (i + 1));
                var place = Make("PlayerPlace", prefabs[i]).transform;
                // Each place gets a distinct position and a 90° yaw, so the players' final
                // position shows which prefab was used.
                place.position = new Vector3(100 * (i + 1), 50, 0);
                place.rotation = Quaternion.Euler(0, 90, 0);
            }
            (sw.lvl1, sw.lvl2, sw.lvl3) = (prefabs[0], prefabs[1], prefabs[2]);
            sw.quest_text = Make<Text>("Quest");
            sw.quest_pause = 0.1f;
            var players = Make<MoveOnLvl>("PlayersSystem");
            players.place_name = "PlayerPlace";
            sw.PlayersSystem = players.gameObject;

            Host.Frame();
            Assert.Equal(level, MApplication.CurrentLevel);
            for (int i = 1; i <= 3; i++)
                Assert.Equal(i == expected, GameObject.Find("Level" + i + "(Clone)") != null);
            Assert.Equal(new Vector3(100 * expected, 50, 0), players.transform.position);
            Assert.Equal(90, players.transform.eulerAngles.y, 3);
            Assert.Equal(quest, sw.quest_text.text);
            Host.Seconds(0.15f);
            Assert.False(sw.quest_text.gameObject.activeSelf);
            Assert.Empty(Host.Errors);
        }

        // On its own, MoveOnLvl goes to its place 0.2 s after it starts.
        Host.NewWorld();
        Make("Dock").transform.position = new Vector3(5, 6, 7);
        var mover = Make<MoveOnLvl>("Mover");
        mover.place_name = "Dock";
        Host.Seconds(0.15f);
        // At 0.15 s the mover has not moved; by 0.25 s it stands on the Dock.
        Assert.Equal(Vector3.zero, mover.transform.position);
        Host.Seconds(0.1f);
        Assert.Equal(new Vector3(5, 6, 7), mover.transform.position);
    }
}
