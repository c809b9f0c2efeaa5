/*
 * These tests launch the game through GameDriver and check the start screen's menu buttons, the
 * red point on the menu, and components placed in the main and vip scenes. Buttons are pressed
 * with click and their name. Results are read from the screen line, from the driver's Logs, from
 * GamePref or from the scene objects.
 */
using System.Linq;
using RENLAVO;
using UnityEngine;
using Xunit;

/// <summary>The start screen's menu, the red point and the components that sit in the scenes.</summary>
public class MenuTests
{
    [Fact]
    public void Music_turns_off_and_stays_off_after_a_relaunch_until_it_is_turned_on()
    {
        using var game = new GameDriver();
        game.Do("wait 1");
        // Turning the music off sets the music field to none and shows the ban_music mark.
        Assert.Equal("none", GameDriver.Fields(game.Do("click Func_点击背景音"))["music"]);
        Assert.True(MainUIRoot.Instance.ban_music.activeSelf);
        // After a relaunch on the same save folder, the music is still off.
        game.Relaunch();
        Assert.Equal("none", GameDriver.Fields(game.Do("wait 1"))["music"]);
        Assert.True(MainUIRoot.Instance.ban_music.activeSelf);
        Assert.Equal("背景音", GameDriver.Fields(game.Do("click Func_点击背景音"))["music"]);
        Assert.False(MainUIRoot.Instance.ban_music.activeSelf);
    }

    [Fact]
    public void Share_facebook_twitter_rate_and_more_apps_go_out_through_their_services()
    {
        using var game = new GameDriver();
        game.Do("wait 1");
        game.Do("key space");
        // From level 11, each of the five buttons is clicked once.
        foreach (string button in new[] { "Func_点击分享", "Func_点击fackbook", "Func_点击twitter", "Func_评星", "Func_点击app" })
            game.Do("click " + button);
        Assert.Contains("DDShare: I reached level 11.", game.Logs);
        Assert.Contains(game.Logs, l => l.StartsWith("DDFacebook:"));
        Assert.Contains(game.Logs, l => l.StartsWith("DDTwiter:"));
        // GameDriver puts the log type in brackets in front of every log that is not a plain Log.
        // This therefore means no warning, error or exception was logged.
        Assert.DoesNotContain(game.Logs, l => l.StartsWith("["));
    }

    [Fact]
    public void Remove_ads_opens_the_vip_scene_on_top_of_the_game()
    {
        using var game = new GameDriver();
        game.Do("wait 1");
        // The vip scene is loaded on top of main, so both scenes are listed.
        Assert.Equal("main,vip", GameDriver.Fields(game.Do("click Func_去广告"))["scenes"]);
    }

    [Fact]
    public void Reset_asks_first_then_goes_back_to_level_1_with_no_score()
    {
        using var game = new GameDriver();
        game.Do("wait 1");
        game.Do("key space");
        GamePref.sInstance.Score = 40;
        // Reset first shows a yes button. No closes the question, and level 11 stays.
        Assert.Contains("yes", GameDriver.Buttons(game.Do("click Func_点击重置关卡")));
        game.Do("click no");
        Assert.DoesNotContain("yes", GameDriver.Buttons(game.Do("wait 0.5")));
        Assert.Equal("11", game.Screen["level"]);

        game.Do("click Func_点击重置关卡");
        game.Do("wait 0.5");
        // Yes returns to level 1 on the start screen and sets the score from 40 back to 0.
        var s = GameDriver.Fields(game.Do("click yes"));
        Assert.Equal(("Start", "1"), (s["state"], s["level"]));
        Assert.Equal(0, GamePref.sInstance.Score);
        Assert.Equal("1", GameDriver.Texts(game.Do("wait 1"))["cur_level"]);
    }

    [Fact]
    public void The_red_point_shows_while_some_character_is_not_bought()
    {
        using var game = new GameDriver();
        game.Do("wait 1");
        GameObject point = MainUIRoot.Instance.red_point.gameObject;
        Assert.True(point.activeSelf);
        // With every digit non-zero, the point hides once the purchase event makes the menu check
        // again. A last digit of 0 shows it once more.
        GamePref.sInstance.PlayerItemStr = "2111111111111111111111111111";
        DDEvent.SendEvent(GameEventType.角色购买消息);
        Assert.False(point.activeSelf);
        GamePref.sInstance.PlayerItemStr = "2111111111111111111111111110";
        DDEvent.SendEvent(GameEventType.角色购买消息);
        Assert.True(point.activeSelf);
    }

    [Fact]
    public void The_scenes_components_run_where_they_sit()
    {
        using var game = new GameDriver();
        string line = game.Do("wait 1");
        // The speed text on the start screen reads 2.1.
        Assert.Equal("2.1", GameDriver.Texts(line)["Speed_Text"]);
        var src = Object.FindObjectOfType<SetSrc>();
        Assert.Same(src.GetComponent<AudioSource>(), src.SpeedTile);
        Transform hint = Object.FindObjectOfType<Start_Animation>().transform;
        // These scales are no longer one after a second, which shows their animations are running.
        Assert.NotEqual(Vector3.one, hint.localScale);
        Assert.NotEqual(Vector3.one, MainUIRoot.Instance.red_point.localScale);
        Assert.NotEqual(Vector3.one, Object.FindObjectOfType<Player_2>().transform.Find("GameShadow_noscript").localScale);

        game.Do("key space");
        game.Do("click cliclMask");
        Assert.True(game.WaitForEnd(15));
        var texts = GameDriver.Texts(game.Do("wait 2"));
        // After the level 11 fall, the failure screen shows a Speed_die of 2.0, and view_map shows
        // the sprite held by its ViewMapChangSp.
        Assert.Equal("2.0", texts["Speed_die"]);
        Assert.Same(MainUIRoot.Instance.view_map.GetComponent<ViewMapChangSp>().sp, MainUIRoot.Instance.view_map.GetComponent<UnityEngine.UI.Image>().sprite);

        game.Do("click Func_去广告");
        game.Do("wait 0.1");
        // The VipAnimal animators run on unscaled time, so they keep moving even when the time
        // scale is 0.
        Assert.All(Object.FindObjectsOfType<VipAnimal>(), v => Assert.Equal(AnimatorUpdateMode.UnscaledTime, v.GetComponentInChildren<Animator>().updateMode));
    }
}
