/*
 * Tests the start of a round and menu switching, using FlightControlTests' static helpers. Tilt
 * builds a device acceleration with only x varying. TipScript is checked with both a touch and the
 * space key. Start_test is checked for its fake start and its restart, which rebuilds the level
 * through LevelBuilder. OpenShop, off_if_menu_on and HideThisWithTarget are checked as they hide
 * and show the game UI, the shop and the minimap together.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FlightControlTests;

public class RoundStartTests : World
{
    static Vector3 Tilt(float x) => V(x, -0.7f, -0.7f);

    static CursorMove Cursor() => Labelled(Make<CursorMove>("Cursor"));

    [Fact]
    public void TouchOrKeyAfterTheTipStartsTheRound()
    {
        foreach (bool key in new[] { false, true })
        {
            Host.NewWorld();
            Input.acceleration = Tilt(0);
            var cursor = Cursor();
            var aim = Make<Keep_distance>("AIM");
            aim.target = Make("Hero");
            var tips = Make<TipScript>("TipScript");
            (tips.tip, tips.cursor_, tips.AIM_, tips.debug_txt) = (Make("Tip"), cursor.gameObject, aim.gameObject, Make<Text>("DebugText"));
            tips.tip_wrong = tips.tip_norm = tips.tip_good = Make("TipRating");
            var map = Make<KGFMapSystem>("Minimap");
            tips.mini_map = map.gameObject;
            tips.tip.SetActive(false);
            // With time stopped, the first frame must show the tip, keep cursor and aim disabled
            // and shrink the minimap to 0.01.
            Time.timeScale = 0;
            Host.Frame();
            Assert.True(tips.tip.activeSelf && !cursor.enabled && !aim.enabled && !tips.tip_good.activeSelf && map.GetMinimapSize() == 0.01f);

            Input.acceleration = Tilt(0.2f);
            if (key)
                Input.Press("space");
            else
                Input.touches = new[] { new Touch() };
            int frames = 0;
            // The loop stops once TipScript is destroyed, with a cap of 100 frames. frames ends
            // equal to the number of frames run, because the check short-circuits before counting.
            while (tips && frames++ < 100)
                Host.Frame();
            Assert.Equal(60, frames);
            Assert.True(!tips.tip.activeSelf && cursor.enabled && aim.enabled && Time.timeScale == 1 && map.GetMinimapSize() == 0.3f);

            Input.acceleration = Tilt(0.4f);
            Host.Frames(10);
            // Changing tilt from 0.2 to 0.4 turns the cursor to 4° of yaw; the FakeStart test
            // expects the same.
            Assert.Equal(4, cursor.transform.localEulerAngles.y, 3);
        }
    }

    [Fact]
    public void FakeStartTurnsCursorOnAndReStartRebuilds()
    {
        Start_test start = null;
        Host.LevelBuilder = level =>
        {
            var cursor = Cursor();
            Labelled(cursor.gameObject.AddComponent<CursorMove_2>());
            start = Make<Start_test>("Start");
            (start.to_turn_on, start.button) = (cursor.gameObject, Make("StartButton"));
        };
        Host.LevelBuilder(0);
        Input.acceleration = Tilt(0);
        Host.Frame();
        var (first, cursor) = (start, start.to_turn_on.GetComponent<CursorMove>());
        Assert.False(cursor.enabled || cursor.GetComponent<CursorMove_2>().enabled);

        Input.acceleration = Tilt(0.2f);
        first.FakeStart();
        Input.acceleration = Tilt(0.4f);
        Host.Frames(10);
        Assert.True(cursor.enabled && !first.button);
        Assert.Equal(4, cursor.transform.localEulerAngles.y, 3);

        first.ReStart();
        Host.Frames(2);
        // LevelBuilder has reassigned start to the rebuilt object, whose cursor begins disabled
        // again.
        Assert.False(first || cursor || start.to_turn_on.GetComponent<CursorMove>().enabled);
        Assert.True(start.button && start.to_turn_on == GameObject.Find("Cursor") && Application.loadedLevel == 0);
    }

    [Fact]
    public void MenusSwapPanelsAndHideMinimap()
    {
        var (game, shopUI) = (Make("GameUI"), Make("ShopUI"));
        var shop = Make<OpenShop>("ShopButton");
        (shop.all_ui_not_shop, shop.all_ui_shop, shop.shop) = (new[] { game, null }, new[] { null, shopUI }, Make("Shop"));
        var menus = Make<off_if_menu_on>("Menus");
        (menus.menu_panel1, menus.menu_panel2, menus.menu_panel3, menus.mini_map) = (Make("Pause"), shop.shop, Make("Settings"), Make("Minimap"));
        foreach (var panel in new[] { shopUI, menus.menu_panel1, menus.menu_panel2, menus.menu_panel3 })
            panel.SetActive(false);
        var frame = Make<HideThisWithTarget>("MapFrame");
        frame.target = menus.mini_map;
        var border = Make("Border", frame.gameObject);
        Host.Frame();
        Assert.True(menus.mini_map.activeSelf && border.activeInHierarchy);

        shop.OpenShop_();
        Host.Frame();
        Assert.True(shopUI.activeSelf && shop.shop.activeSelf);
        // Opening the shop also hides the minimap and, with it, the map frame's border.
        Assert.False(game.activeSelf || menus.mini_map.activeSelf || border.activeInHierarchy);

        shop.CloseShop_();
        Host.Frame();
        Assert.True(game.activeSelf && menus.mini_map.activeSelf && border.activeInHierarchy);
        Assert.False(shopUI.activeSelf || shop.shop.activeSelf);
    }
}
