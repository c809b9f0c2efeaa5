/*
 * These tests drive level 21 or a fresh run through GameDriver until the player falls, then check
 * what the failure screen offers and what each of its buttons does. Most tests start from Fall.
 * Fall sets the failure count, and the fall itself raises it by one, so Fall(9) reaches the tenth
 * failure. FallAgain uses save me and one tap to restart the stretch and fall again. Results are
 * read from the screen line through Fields, Texts and Buttons, and from GameRoot and the player
 * directly.
 */
using System.IO;
using System.Linq;
using RENLAVO;
using UnityEngine;
using Xunit;

/// <summary>After a failure: the failure screen, save me, slow mode, skip, mini map, replay, and
/// ten levels on.</summary>
public class FailureTests
{
    /// <summary>Level 21 with the given failures counted before; no tap, so the player falls at
    /// the first turn, after eating the diamond on tile 5.</summary>
    static GameDriver Fall(int failuresBefore = 0)
    {
        var game = new GameDriver();
        game.StartLevel21();
        // The count is set before the wait because the fall adds one to it. The argument is
        // therefore the number of failures before this one.
        game.Root.Count_失败次数 = failuresBefore;
        Assert.True(game.WaitForEnd(15));
        return game;
    }

    /// <summary>
    /// Callers wait 2.5 seconds first so that the save me button is on the screen. Save me restarts
    /// the stretch, and the tap starts the player. With no further tap the run ends again.
    /// </summary>
    static void FallAgain(GameDriver game, int failuresBefore)
    {
        game.Do("click saveMe");
        game.Do("tap");
        // As in Fall, passing 9 here makes the coming fall the tenth failure.
        game.Root.Count_失败次数 = failuresBefore;
        Assert.True(game.WaitForEnd(15));
    }

    [Fact]
    public void One_second_after_a_fall_the_failure_screen_shows()
    {
        using var game = Fall();
        // Half a second after the end the failure screen is not yet open. Two seconds later it is.
        Assert.DoesNotContain("saveMe", GameDriver.Buttons(game.Do("wait 0.5")));
        string[] buttons = GameDriver.Buttons(game.Do("wait 2"));
        // The filter keeps only the five failure-screen buttons, in screen order. With no earlier
        // failures, slow mode and skip must both be absent, and the other three must appear in
        // exactly this order.
        Assert.Equal(new[] { "cliclMask", "view_map", "saveMe" }, buttons.Where(b => b == "cliclMask" || b == "view_map" || b == "saveMe" || b == "lowSpeed" || b == "skip"));
        Assert.Equal(1, game.Root.Count_失败次数);
        // The failure marker bobs 0.3 above the place of the fall.
        Assert.InRange(Vector3.Distance(game.Root.pos_失败标志, game.Root._失败标志.transform.position), 0f, 0.35f);
    }

    [Fact]
    public void Slow_mode_shows_from_the_10th_failure_and_skip_from_the_20th()
    {
        // Fall(8) is the ninth failure, so there is no slow mode yet. The tenth failure brings
        // slow mode, and the twentieth adds skip.
        using var game = Fall(8);
        var buttons = GameDriver.Buttons(game.Do("wait 2.5"));
        Assert.DoesNotContain("lowSpeed", buttons);
        FallAgain(game, 9);
        buttons = GameDriver.Buttons(game.Do("wait 2.5"));
        Assert.Contains("lowSpeed", buttons);
        Assert.DoesNotContain("skip", buttons);
        FallAgain(game, 19);
        buttons = GameDriver.Buttons(game.Do("wait 2.5"));
        Assert.Contains("lowSpeed", buttons);
        Assert.Contains("skip", buttons);
    }

    [Fact]
    public void Save_me_resets_the_stretch_with_its_diamonds_and_waits_for_a_tap()
    {
        using var game = new GameDriver();
        game.StartRun();
        // The tile list of stretch 1, the second stretch, is taken once here. It is checked again
        // after save me.
        var tiles = game.Root.list_list[1];
        // The run is played until the player reaches checkpoint 1 and has eaten at least one
        // diamond on that stretch. This gives save me something to put back.
        Assert.True(game.PlayUntil(() => game.Root.count_存盘点 == 1 && tiles.Any(t => t.is_eat), 60));
        // After this there are no more taps, so the run ends on its own.
        Assert.True(game.WaitForEnd(15));
        game.Do("wait 2.5");
        var s = GameDriver.Fields(game.Do("click saveMe"));
        Assert.Equal("Game", s["state"]);
        // Every diamond tile on the stretch must be uneaten again and must hold its food object
        // once more.
        Assert.True(tiles.Where(t => t.is_diamond).All(t => !t.is_eat && t.GetComponentInChildren<DALTELIO_Food>() != null));
        // The restart point is half a unit above the first tile of stretch 1.
        Vector3 start = game.Root.cur_new_map[1].arr[0].pos + Vector3.up * 0.5f;
        game.Do("wait 1");
        // One second after save me, the player still stands at the restart point, waiting for the
        // tap.
        Assert.Equal(start, game.Player.transform.position);
        game.Do("tap");
        game.Do("wait 0.5");
        // Half a second after the tap, the player has moved more than half a unit along z.
        Assert.True(game.Player.transform.position.z > start.z + 0.5f);
    }

    [Fact]
    public void Save_me_sets_a_sprung_floating_obstacle_back_with_one_shadow_pulse()
    {
        using var game = Fall();
        // A floating obstacle placed on a tile as the map builder places one, then sprung.
        MonoPiece tile = game.Root.list_list[0][2];
        Game_Obstacle ob = Object.Instantiate(game.Root.c1, tile.transform);
        ob.Init();
        tile.ob = ob;
        // Func_触发 springs the obstacle with the player, which sets touch. Save me must clear
        // touch.
        ob.Func_触发(game.Player);
        game.Do("wait 2.5");
        game.Do("click saveMe");
        Assert.False(ob.touch);
        // DOTween.Kill returns how many tweens it killed on the target. A result of 1 means
        // exactly one shadow tween was running after save me.
        Assert.Equal(1, DG.Tweening.DOTween.Kill(ob.transform.Find("GameShadow_noscript")));
    }

    [Fact]
    public void Slow_mode_restarts_the_stretch_with_the_penguin_at_speed_1_8()
    {
        // Fall(9) is the tenth failure, the first one that offers slow mode.
        using var game = Fall(9);
        game.Do("wait 2.5");
        var s = GameDriver.Fields(game.Do("click lowSpeed"));
        Assert.Equal(PlayerType.penguin, game.Player.type);
        Assert.Equal(("Game", "1.8", "慢速背景音乐"), (s["state"], s["speed"], s["music"]));
        game.Do("tap");
        float z = game.Player.transform.position.z;
        game.Do("wait 1");
        // At speed 1.8, one second covers about 1.8 units along z, hence the range 1.7 to 1.9.
        Assert.InRange(game.Player.transform.position.z - z, 1.7f, 1.9f);
    }

    [Fact]
    public void Skip_goes_on_to_the_next_stretch_and_from_the_last_one_into_the_next_level()
    {
        // Fall(19) is the twentieth failure, so skip is offered.
        using var game = Fall(19);
        game.Do("wait 2.5");
        var s = GameDriver.Fields(game.Do("click skip"));
        // Skip from stretch 0 moves to stretch 1 and puts the player on its first tile.
        Assert.Equal(("Game", "1"), (s["state"], s["stretch"]));
        Vector3 start = game.Root.cur_new_map[1].arr[0].pos + Vector3.up * 0.5f;
        Assert.Equal(start, game.Player.transform.position);

        int last = game.Root.cur_new_map.Length - 1;
        // Each round starts the stretch, sets the count so the next fall is again the twentieth,
        // falls and skips. The loop ends when the player is on the last stretch.
        while (game.Root.count_存盘点 < last)
        {
            game.Do("tap");
            game.Root.Count_失败次数 = 19;
            Assert.True(game.WaitForEnd(15));
            game.Do("wait 2.5");
            game.Do("click skip");
        }
        game.Do("tap");
        game.Root.Count_失败次数 = 19;
        Assert.True(game.WaitForEnd(15));
        game.Do("wait 2.5");
        s = GameDriver.Fields(game.Do("click skip"));
        // Skipping the last stretch of level 21 gives level 22 at stretch 0. Four seconds later
        // the player is running with no tap.
        Assert.Equal(("Game", "22", "0"), (s["state"], s["level"], s["stretch"]));
        game.Do("wait 4");
        Assert.True(game.Player.run);
    }

    [Fact]
    public void The_mini_map_hides_the_main_ui_and_looks_down_on_the_failure_marker_until_it_is_closed()
    {
        using var game = Fall();
        game.Do("wait 2.5");
        Transform camera = DALTELIO_Camera.Instance.transform;
        // This is the camera position before the map opens. It must come back once the map closes.
        Vector3 recorded = camera.position;
        string line = game.Do("click view_map");
        // While the map is open, the screen shows no texts and only the mask that closes it.
        Assert.Empty(GameDriver.Texts(line));
        Assert.Equal(new[] { "mini_map_mask" }, GameDriver.Buttons(line));
        game.Do("wait 1.2");
        Assert.True(camera.GetComponent<Camera>().orthographic);
        // The marker bobs 0.3 up and down.
        Assert.InRange(Vector3.Distance(game.Root._失败标志.transform.position + Vector3.up * 10f, camera.position), 0f, 0.35f);
        // A rotation within 0.1 degrees of pitch 90 means the camera looks straight down.
        Assert.True(Quaternion.Angle(Quaternion.Euler(90, 0, 0), camera.rotation) < 0.1f);

        // Closing through the mask brings back the failure screen and the perspective camera at
        // once. 1.2 seconds later the camera is back where it was.
        Assert.Contains("saveMe", GameDriver.Buttons(game.Do("click mini_map_mask")));
        Assert.False(camera.GetComponent<Camera>().orthographic);
        game.Do("wait 1.2");
        Assert.Equal(recorded, camera.position);
    }

    [Fact]
    public void A_tap_to_replay_after_a_failure_loads_the_main_scene_anew()
    {
        using var game = Fall();
        game.Do("wait 2.5");
        GameRoot before = game.Root;
        var s = GameDriver.Fields(game.Do("click cliclMask"));
        // Replay returns to the start screen of the same level, 21.
        Assert.Equal(("Start", "21"), (s["state"], s["level"]));
        // The old root compares equal to null, as a destroyed Unity object does.
        Assert.True(before == null);
        Assert.NotSame(before, game.Root);
    }

    [Fact]
    public void The_space_key_goes_ten_levels_on_and_saves_their_maps()
    {
        using var game = new GameDriver();
        game.Do("wait 1");
        // One space key press moves from level 1 to level 11 and writes the new maps to map.json
        // in the save folder.
        string line = game.Do("key space");
        Assert.Equal(("Start", "11"), (GameDriver.Fields(line)["state"], GameDriver.Fields(line)["level"]));
        Assert.Equal("11", GameDriver.Texts(line)["cur_level"]);
        var saved = DDJson.FromJson<MapJson>(File.ReadAllText(Path.Combine(game.SaveFolder, "map.json")));
        // Each saved current stretch must have as many tiles as the stretch that was built.
        Assert.Equal(game.Root.cur_new_map.Select(m => m.arr.Length), saved.cur_array.Select(m => m.arr.Length));
        // The player waits half a unit above the first tile of the first stretch.
        Assert.Equal(game.Root.cur_new_map[0].arr[0].pos + Vector3.up * 0.5f, game.Player.transform.position);
    }
}
