/*
 * Each test opens the character scene through OpenCharacters with a set diamond count, then clicks
 * slot buttons, ad buttons or vip store buttons. It checks diamonds, the per-slot characters of
 * PlayerItemStr, slot states and the list of open scenes. Slot reads ChangePlayer.Instance.items
 * by enum value, and the first test proves that this order matches. The subscription test changes
 * DDIap.sInstance, which lives outside the driver, so it undoes that change in finally.
 */
using System.Linq;
using RENLAVO;
using UnityEngine;
using Xunit;

/// <summary>The character scene and the vip scene.</summary>
public class ShopTests
{
    /// <summary>
    /// The caller owns the returned driver and disposes it, and the 0.6 s wait gives the scene time
    /// to open.
    /// </summary>
    static GameDriver OpenCharacters(int diamonds)
    {
        var game = new GameDriver();
        game.Do("wait 1");
        GamePref.sInstance.Food_Count = diamonds;
        game.Do("click Func_进入角色切换");
        game.Do("wait 0.6");
        return game;
    }

    /// <summary>
    /// This only works because slot i holds PlayerType i.
    /// </summary>
    static DALTELIO_Item Slot(PlayerType type) => ChangePlayer.Instance.items[(int)type];

    [Fact]
    public void The_character_scene_opens_on_top_with_28_priced_slots_and_exit_goes_back()
    {
        using var game = OpenCharacters(0);
        Assert.Equal("main,player", game.Screen["scenes"]);
        Assert.False(MainUIRoot.Instance.gameCamera.activeSelf);
        var items = ChangePlayer.Instance.items;
        // Slot i has price i × 200, from 0 up to 27 × 200 = 5400. A cube_bear label of "1200" puts
        // cube_bear at index 6.
        Assert.Equal(Enumerable.Range(0, 28).Select(i => ((PlayerType)i, i * 200)), items.Select(i => (i.type, i.price)));
        Assert.Equal("1200", GameDriver.Texts(Host.Program.Screen())["cube_bear/Text"]);
        Assert.Equal("main", GameDriver.Fields(game.Do("click exit"))["scenes"]);
        Assert.True(MainUIRoot.Instance.gameCamera.activeSelf);
    }

    [Fact]
    public void Enough_diamonds_buy_a_character_and_too_few_show_the_cant_buy_panel()
    {
        using var game = OpenCharacters(1300);
        // Buying costs 1200 of the 1300, which leaves 100, and it writes '1' into the slot's
        // character.
        game.Do("click cube_bear/Button");
        Assert.Equal(100, GamePref.sInstance.Food_Count);
        Assert.Equal('1', GamePref.sInstance.PlayerItemStr[(int)PlayerType.cube_bear]);
        game.Do("wait 3");
        Assert.Equal(ItemState.已打开, Slot(PlayerType.cube_bear).state);
        Assert.True(Slot(PlayerType.cube_bear).animal.activeSelf);

        // The remaining 100 cannot pay for cube_cat, so diamonds and its character stay the same
        // and CantBuyPanel opens at full scale.
        game.Do("click cube_cat/Button");
        game.Do("wait 0.35");
        Assert.Equal(100, GamePref.sInstance.Food_Count);
        Assert.Equal('0', GamePref.sInstance.PlayerItemStr[(int)PlayerType.cube_cat]);
        Assert.Equal(Vector3.one, Object.FindObjectOfType<CantBuyPanel>().transform.localScale);
    }

    [Fact]
    public void Selecting_an_unlocked_character_saves_it_and_puts_it_on_the_start_tile()
    {
        using var game = OpenCharacters(1300);
        game.Do("click cube_bear/Button");
        game.Do("wait 3");
        // A second click on an owned slot selects it, and the character for the selection becomes
        // '2'.
        game.Do("click cube_bear/Button");
        Assert.Equal((int)PlayerType.cube_bear, GamePref.sInstance.UsePlayer);
        Assert.Equal("12", GamePref.sInstance.PlayerItemStr[0] + "" + GamePref.sInstance.PlayerItemStr[(int)PlayerType.cube_bear]);
        game.Do("wait 0.1");
        Assert.Equal(PlayerType.cube_bear, game.Player.type);
        // The chosen character is placed 0.5 above the first tile.
        Assert.Equal(game.Root.cur_new_map[0].arr[0].pos + Vector3.up * 0.5f, game.Player.transform.position);
        game.Do("click exit");
        // The selection survives a relaunch.
        game.Relaunch();
        game.Do("wait 1");
        Assert.Equal(PlayerType.cube_bear, game.Player.type);
    }

    [Fact]
    public void Dog_unlocks_at_the_15th_watched_ad()
    {
        using var game = OpenCharacters(0);
        // Fourteen ad clicks leave Dog locked, with "14" on its label.
        for (int i = 0; i < 14; i++)
            game.Do("click Dog/Btn_ads");
        Assert.Equal(ItemState.未购买, Slot(PlayerType.Dog).state);
        Assert.Equal("14", GameDriver.Texts(Host.Program.Screen())["Dog/Btn_ads/Text"]);
        game.Do("click Dog/Btn_ads");
        Assert.Equal(ItemState.已打开, Slot(PlayerType.Dog).state);
        Assert.Equal('1', GamePref.sInstance.PlayerItemStr[(int)PlayerType.Dog]);
        // Owl is untouched, so the ad count is kept per slot.
        Assert.Equal(ItemState.未购买, Slot(PlayerType.Owl).state);
    }

    [Fact]
    public void The_vip_store_answers_unpaid_restores_nothing_and_closes()
    {
        using var game = OpenCharacters(0);
        game.Do("click Func_点击vip");
        Assert.Equal("main,player,vip", GameDriver.Fields(game.Do("wait 0.6"))["scenes"]);
        foreach (string button in new[] { "start", "Func_点击Month", "Func_点击Year", "Func_恢复购买", "Func_显示用户协议", "Func_显示私隐政策" })
            game.Do("click " + button);
        // Three of the button clicks log a DDIap error.
        Assert.Equal(3, game.Logs.Count(l => l.StartsWith("[Error] DDIap:")));
        Assert.Contains(game.Logs, l => l.Contains("terms of use"));
        Assert.Contains(game.Logs, l => l.Contains("privacy policy"));
        GamePref pref = GamePref.sInstance;
        Assert.Equal((false, false, false, 0), (pref.WeekSubscription, pref.MonthSubscription, pref.YearSubscription, pref.IsSubscription是否有订阅保护罩));
        // Characters 1 to 5 stay at '0' when nothing is bought.
        Assert.Equal("00000", pref.PlayerItemStr.Substring(1, 5));
        Assert.Equal(ItemState.未购买, Slot(PlayerType.Owl).state);
        game.Do("click Func_点击退出");
        Assert.Equal("main,player", GameDriver.Fields(game.Do("wait 0.6"))["scenes"]);
    }

    [Fact]
    public void A_subscription_the_store_confirms_opens_the_five_ad_characters()
    {
        // Marking "item03" as bought lets the Month click go through.
        DDIap.sInstance.SetBoughtForTest("item03", true);
        try
        {
            using var game = OpenCharacters(0);
            game.Do("click Func_点击vip");
            game.Do("wait 0.6");
            game.Do("click Func_点击Month");
            Assert.True(GamePref.sInstance.MonthSubscription);
            // The subscription unlocks characters 1 to 5, Chicken among them.
            Assert.Equal("11111", GamePref.sInstance.PlayerItemStr.Substring(1, 5));
            Assert.Equal(ItemState.已打开, Slot(PlayerType.Chicken).state);
            Assert.Contains(Object.FindObjectsOfType<UnityEngine.UI.Image>(), i => i.name == "item2");
        }
        finally
        {
            // The flag is cleared even when an assert fails, so later tests see nothing bought.
            DDIap.sInstance.SetBoughtForTest("item03", false);
        }
    }
}
