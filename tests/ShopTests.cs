/*
 * Exercises the hero upgrade shop through PlayerPrefs and the panel's UI fields. Each test seeds
 * money and the four upgrade levels, builds the panel with Shop, steps frames through Host and
 * then checks the level, cost and money labels, the button visibility and the saved prefs. The
 * shared shop field is set by Shop, so Shop has to run before the first frame in every test that
 * reads it. Touch replaces Input.touches with one touch, which drives the panel drag test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : World
{
    HeroUpgradeStats shop;

    /// <summary>The upgrade panel as the shop scene wires it: four rows of level, cost and button.</summary>
    HeroUpgradeStats Shop(int money, int dmg = 0, int range = 0, int lerp = 0, int speed = 0)
    {
        // Prefs are written before the component is made, so the labels after the first frame come
        // from these values.
        PlayerPrefs.SetInt("Money", money);
        PlayerPrefs.SetInt("lvlGun_dmg", dmg);
        PlayerPrefs.SetInt("lvlGun_aim_range", range);
        PlayerPrefs.SetInt("lvlGun_aim_lerp_speed", lerp);
        PlayerPrefs.SetInt("lvlGun_attack_speed", speed);
        shop = Make<HeroUpgradeStats>("Panel");
        // Drag moves are measured from this height: a touch going from y 100 to y 250 puts the
        // panel at 400 + 150 = 550.
        shop.transform.position = new Vector3(0, 400, 0);
        var p = shop.gameObject;
        // Every upgrade caps at 5, and the labels show it as level/5.
        shop.max_upGun_dmg = shop.max_upGun_aim_range = shop.max_upGun_aim_lerp_speed = shop.max_upGun_attack_speed = 5;
        shop.Gun_dmg_lvl = Make<Text>("DmgLvl", p); shop.cost_upGun_dmg = Make<Text>("DmgCost", p);
        shop.Gun_aim_range_lvl = Make<Text>("RangeLvl", p); shop.cost_upGun_aim_range = Make<Text>("RangeCost", p);
        shop.Gun_aim_lerp_speed_lvl = Make<Text>("LerpLvl", p); shop.cost_upGun_aim_lerp_speed = Make<Text>("LerpCost", p);
        shop.Gun_attack_speed_lvl = Make<Text>("SpeedLvl", p); shop.cost_upGun_attack_speed = Make<Text>("SpeedCost", p);
        shop.money_count = Make<Text>("Money", p);
        shop.button_Gun_dmg_up = Make<Button>("DmgUp", p);
        shop.button_Gun_aim_range_up = Make<Button>("RangeUp", p);
        shop.button_Gun_aim_lerp_speed_up = Make<Button>("LerpUp", p);
        shop.button_Gun_attack_speed_up = Make<Button>("SpeedUp", p);
        shop.cheat_field = Make<InputField>("Cheat", p);
        return shop;
    }

    /// <summary>
    /// Only y varies between calls, because the drag test moves the panel vertically.
    /// </summary>
    static void Touch(TouchPhase phase, float y) => Input.touches = new[] { new Touch { phase = phase, position = new Vector2(0, y) } };

    [Fact]
    public void BuyingAnUpgradeTakesItsCostAndSavesBoth()
    {
        Shop(450);
        var wallet = Make<Text>("Wallet");
        wallet.gameObject.AddComponent<ShowMoney>();
        Host.Frame();
        Assert.Equal("$ 450", wallet.text);
        // At level 0, damage costs 100. Range costs 500, which is checked further down.
        Assert.Equal(("0/5", "100", "450"), (shop.Gun_dmg_lvl.text, shop.cost_upGun_dmg.text, shop.money_count.text));

        shop.Try_to_up_Gun_dmg();
        shop.Try_to_up_Gun_aim_range(); // 500 > 350: refused
        Host.Frame();
        // 450 - 100 = 350 is left, and the next damage level now costs 300.
        Assert.Equal(("1/5", "300", "350"), (shop.Gun_dmg_lvl.text, shop.cost_upGun_dmg.text, shop.money_count.text));
        Assert.Equal(("0/5", "500"), (shop.Gun_aim_range_lvl.text, shop.cost_upGun_aim_range.text));

        // The prefs are reloaded from the same file, so the values checked below are the ones
        // written to it.
        Application.Quit();
        Host.PrefsFile = prefsFile;
        Assert.Equal((350, 1, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("lvlGun_dmg"), PlayerPrefs.GetInt("lvlGun_aim_range")));
    }

    [Fact]
    public void EachUpgradeStopsAtItsMaximum()
    {
        // 5500 covers attack speed 4→5 (5000) plus range 4→5 (500) exactly, which leaves nothing
        // for damage 3→4 (2000).
        Shop(5500, dmg: 3, range: 4, lerp: 5, speed: 4);
        Host.Frame();
        // Lerp already starts at its maximum, so its button is hidden and its cost label is empty.
        Assert.False(shop.button_Gun_aim_lerp_speed_up.gameObject.activeSelf);
        Assert.Equal(("5/5", ""), (shop.Gun_aim_lerp_speed_lvl.text, shop.cost_upGun_aim_lerp_speed.text));

        shop.Try_to_up_Gun_attack_speed(); // 5000
        shop.Try_to_up_Gun_aim_range(); // 500, all that is left
        shop.Try_to_up_Gun_dmg(); // 2000: refused
        Host.Frame();
        Assert.False(shop.button_Gun_attack_speed_up.gameObject.activeSelf);
        Assert.False(shop.button_Gun_aim_range_up.gameObject.activeSelf);
        Assert.True(shop.button_Gun_dmg_up.gameObject.activeSelf);
        Assert.Equal(("5/5", "5/5", "3/5", "0"), (shop.Gun_attack_speed_lvl.text, shop.Gun_aim_range_lvl.text, shop.Gun_dmg_lvl.text, shop.money_count.text));
        Assert.Equal((5, 5, 0), (PlayerPrefs.GetInt("lvlGun_attack_speed"), PlayerPrefs.GetInt("lvlGun_aim_range"), PlayerPrefs.GetInt("Money")));
    }

    [Fact]
    public void CheatsAddMoneyOrResetEverything()
    {
        Shop(50, dmg: 2, range: 1, lerp: 3, speed: 4);
        Host.Frame();
        shop.cheat_field.text = "greedisgood";
        Host.Frames(2); // the label is refreshed before the field is read
        // The cheat adds 1000000 to the 50 and clears the field.
        Assert.Equal(("1000050", ""), (shop.money_count.text, shop.cheat_field.text));
        shop.Try_to_up_Gun_dmg();
        // 1000050 - 999250 = 800, the cost of damage 2→3.
        Assert.Equal(999250, PlayerPrefs.GetInt("Money"));

        // This cheat sets money and all four levels to 0.
        shop.cheat_field.text = "null";
        Host.Frames(2);
        Assert.Equal(("0", "0/5", "0/5", "0/5", "0/5"), (shop.money_count.text, shop.Gun_dmg_lvl.text, shop.Gun_aim_range_lvl.text, shop.Gun_aim_lerp_speed_lvl.text, shop.Gun_attack_speed_lvl.text));
        Assert.Equal((0, 0, 0, 0, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("lvlGun_dmg"), PlayerPrefs.GetInt("lvlGun_aim_range"), PlayerPrefs.GetInt("lvlGun_aim_lerp_speed"), PlayerPrefs.GetInt("lvlGun_attack_speed")));

        PlayerPrefs.SetInt("lvlGun_dmg", 4);
        // StartStats writes 100000 money and zero levels, which overrides the level 4 set just
        // above.
        shop.StartStats();
        Assert.Equal((100000, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("lvlGun_dmg")));
    }

    [Fact]
    public void DraggedPanelSettlesWithin170To650()
    {
        Shop(0);
        Host.Frame();
        Touch(TouchPhase.Began, 100);
        Host.Frame();
        Touch(TouchPhase.Moved, 250);
        Host.Frame();
        // 400 + (250 - 100) = 550.
        Assert.Equal(550, shop.transform.position.y, 3);
        Touch(TouchPhase.Ended, 250);
        Host.Frame();
        Touch(TouchPhase.Began, 300);
        Host.Frame();
        Touch(TouchPhase.Moved, 500); // from the kept 550
        Host.Frame();
        // 550 + (500 - 300) = 750, which is above the 650 bound while the finger is still down.
        Assert.Equal(750, shop.transform.position.y, 3);
        Touch(TouchPhase.Ended, 500);
        Host.Frame();
        Input.touches = new Touch[0];
        // With no touches, the panel is expected back at the bound within three seconds. It is
        // checked only to one decimal place.
        Host.Seconds(3);
        Assert.Equal(650, shop.transform.position.y, 1);

        Touch(TouchPhase.Began, 600);
        Host.Frame();
        // From 650, dragging from 600 to 0 gives 650 - 600 = 50, below 170, so the panel has to
        // come back up to 170.
        Touch(TouchPhase.Moved, 0);
        Host.Frame();
        Input.touches = new Touch[0];
        Host.Seconds(3);
        Assert.Equal(170, shop.transform.position.y, 1);
    }

    [Fact]
    public void ShopButtonBlinksByAlphaSteps()
    {
        var image = Make<Image>("ShopButton");
        image.gameObject.AddComponent<Shop_blinking>();
        var alphas = new System.Collections.Generic.List<float>();
        // Sampling starts at 0.5 s and then runs once a second, for 24 samples.
        Host.Seconds(0.5f);
        for (int i = 0; i < 24; i++)
        {
            alphas.Add(image.color.a);
            Host.Seconds(1);
        }
        // Alpha is expected to fall by 0.05 a second from 0.95 to 0.5 at sample 9, rise to 0.55 at
        // sample 10 and 1.05 at sample 20, then read 1 at sample 21.
        Assert.Equal(0.95f, alphas[0], 3);
        Assert.Equal(0.5f, alphas[9], 3);
        Assert.Equal(0.55f, alphas[10], 3);
        Assert.Equal(1.05f, alphas[20], 3);
        Assert.Equal(1f, alphas[21], 3);
    }
}
