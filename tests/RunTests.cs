/*
 * Each fact starts a fresh game through a GameDriver, feeds it wait, tap, hold, click and key
 * commands, and checks the player, the map root, the saved preferences and the screen texts.
 * Disposal at the end of every test comes from the using declaration. PlayUntil and WaitForEnd
 * return whether their condition came true within the given limit, and each test asserts that
 * result. Do returns a status line that Fields and Texts split into keyed values such as state,
 * speed, level and named texts.
 */
using System;
using System.IO;
using System.Linq;
using RENLAVO;
using UnityEngine;
using Xunit;

/// <summary>The run along the path.</summary>
public class RunTests
{
    [Fact]
    public void A_tap_on_a_marked_tile_turns_the_player_or_makes_it_jump_the_gap()
    {
        using var game = new GameDriver();
        game.StartRun();
        // The direction leaving Vector3.forward is the sign that the first tap-driven turn
        // happened.
        Assert.True(game.PlayUntil(() => game.Player.dir != Vector3.forward, 20));
        // The next check is that the player is in the air while count_存盘点 is 1.
        Assert.True(game.PlayUntil(() => game.Root.count_存盘点 == 1 && game.Player.Jump, 30));
        // The take-off z is kept so that the landing distance can be measured against it.
        float z = game.Player.transform.position.z;
        Assert.True(game.PlayUntil(() => !game.Player.Jump, 2));
        Assert.Equal("Game", game.Screen["state"]);
        // Height near 0 and a z gain of about 2 (1.8 to 2.2) mean the jump landed on the path, and
        // state "Game" shows the run went on.
        Assert.InRange(game.Player.transform.position.y, -0.01f, 0.01f);
        Assert.InRange(game.Player.transform.position.z - z, 1.8f, 2.2f);
    }

    [Fact]
    public void A_tap_buffered_in_the_air_serves_one_landing_only()
    {
        // Level 121's sixth stretch has three jumps in a row: from tile 30, then from the landing
        // tiles 32 and 34. Skips lead there.
        using var game = new GameDriver();
        game.Do("wait 1");
        // The loop leaves count_存盘点 at 5, so list_list[5] below is that sixth stretch.
        for (int i = 0; i < 12; i++)
            game.Do("key space");
        game.Do("click cliclMask");
        while (game.Root.count_存盘点 < 5)
        {
            // Count_失败次数 is set again before every end of run, and after each end the skip click
            // and a tap start the next try.
            game.Root.Count_失败次数 = 19;
            Assert.True(game.WaitForEnd(15));
            game.Do("wait 2.5");
            game.Do("click skip");
            game.Do("tap");
        }
        var tiles = game.Root.list_list[5];
        Assert.True(tiles[32].piece.com.jump && tiles[34].piece.com.jump);
        // The player must be in the jump that leaves tile 30.
        Assert.True(game.PlayUntil(() => game.Player.Jump && tiles[30].useed_CM, 40));
        // The tap arrives 0.75 s into that jump, so it is held until landing.
        game.Do("wait 0.75");
        game.Do("tap");
        Assert.True(game.WaitForEnd(3));
        // The buffered tap is used for the jump at 32 only, so nothing jumps from 34 and the run
        // ends within the 3 s checked above.
        Assert.True(tiles[32].useed_CM);
        Assert.False(tiles[34].useed_CM);
    }

    [Fact]
    public void Without_a_tap_the_player_falls_at_the_next_gap_and_the_run_ends()
    {
        using var game = new GameDriver();
        game.StartRun();
        // No input is given, so the count_存盘点 reading is reached by running alone.
        Assert.True(game.PlayUntil(() => game.Root.count_存盘点 == 1, 40));
        Assert.True(game.WaitForEnd(10));
        Assert.True(game.Player.die);
        // Tile "none" shows the player is off every tile when the run ends.
        Assert.Equal("none", game.Screen["tile"]);
    }

    [Fact]
    public void A_hold_speeds_the_run_up_and_its_release_slows_it_down()
    {
        using var game = new GameDriver();
        game.StartRun();
        // Measuring starts only once the player has left the start tile and is running.
        Assert.True(game.PlayUntil(() => game.Root.count_存盘点 == 1 && game.Player.exit_start && game.Player.run, 40));
        float z0 = game.Player.transform.position.z;
        game.Do("wait 0.5");
        float z1 = game.Player.transform.position.z;
        var s = GameDriver.Fields(game.Do("hold 0.5"));
        float z2 = game.Player.transform.position.z;
        // Plain running covers about 1 unit in 0.5 s, roughly 2 units/s. Holding covers 2.1 to
        // 2.45, roughly 4.2 to 4.9 units/s.
        Assert.InRange(z1 - z0, 0.9f, 1.1f);
        Assert.InRange(z2 - z1, 2.1f, 2.45f);
        // The status line returned by the hold command reports speed "2".
        Assert.Equal("2", s["speed"]);
        Assert.NotNull(game.Player.ps_smoke);
        // Once the hold ends, the smoke effect exists but is switched off.
        Assert.False(game.Player.ps_smoke.gameObject.activeSelf);
    }

    [Fact]
    public void Diamonds_on_the_path_are_eaten_and_ten_in_a_row_show_the_speed_lines()
    {
        using var game = new GameDriver();
        game.StartRun();
        // This counts the diamonds on the first stretch before any are eaten.
        int onPath = game.Root.list_list[0].Count(p => p.is_diamond);
        // A streak of 9 means two more diamonds push it past ten.
        game.Root.count_连续吃到钻石 = 9;
        Assert.True(game.PlayUntil(() => game.Root.list_list[0].Count(p => p.is_eat) == 2, 20));
        game.Do("wait 0.05");
        // The short wait lets the eaten food objects be removed, so the tiles holding a diamond
        // drop by exactly two.
        Assert.Equal(onPath - 2, game.Root.list_list[0].Count(p => p.GetComponentInChildren<DALTELIO_Food>() != null));
        // Food_Count equals 2, so a fresh game starts with no diamonds.
        Assert.Equal(2, GamePref.sInstance.Food_Count);
        Assert.Equal("2", GameDriver.Texts(Host.Program.Screen())["text_food"]);
        Assert.True(game.Player.speed_ps.gameObject.activeSelf);
    }

    [Fact]
    public void A_tap_on_the_next_start_tile_collects_a_diamond_that_pops_up_and_goes_back_to_the_pool()
    {
        using var game = new GameDriver();
        game.StartRun();
        // The tap has to land while the player is running on the next stretch's start tile.
        Assert.True(game.PlayUntil(() => game.Root.count_存盘点 == 1 && game.Player.run && game.Screen["tile"] == "start", 40));
        int before = GamePref.sInstance.Food_Count;
        game.Do("tap");
        Assert.Equal(before + 1, GamePref.sInstance.Food_Count);
        // The pop-up is looked up under the main UI root, and one second later it is inactive
        // again.
        Food_Touch popup = MainUIRoot.Instance.GetComponentInChildren<Food_Touch>();
        Assert.NotNull(popup);
        game.Do("wait 1");
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void Reaching_a_stretch_end_moves_the_player_onto_the_next_stretch()
    {
        using var game = new GameDriver();
        game.StartRun();
        Assert.True(game.PlayUntil(() => game.Root.count_存盘点 == 1, 40));
        // A 1.2 s wait after the checkpoint gives the player time to reach stretch 1.
        game.Do("wait 1.2");
        // The player stands 0.5 above the first tile's position, and 0.6 is the allowed tolerance.
        Vector3 start = game.Root.cur_new_map[1].arr[0].pos + Vector3.up * 0.5f;
        Assert.True(game.Player.run);
        Assert.InRange(Vector3.Distance(game.Player.transform.position, start), 0f, 0.6f);
        Assert.False(game.Root.list_list[1][0].transform.Find("Bill").gameObject.activeSelf);
        Assert.True(MainUIRoot.Instance.slider.sizeDelta.x > 0);
        Assert.Equal(game.Player.score.ToString(), GameDriver.Texts(Host.Program.Screen())["text_score"]);
    }

    [Fact]
    public void The_last_checkpoint_ends_the_level_saves_the_next_one_and_the_run_goes_on()
    {
        using var game = new GameDriver();
        game.StartRun();
        // map.json holds the current and the next level's tile arrays.
        string path = Path.Combine(game.SaveFolder, "map.json");
        var first = DDJson.FromJson<MapJson>(File.ReadAllText(path));
        Assert.True(game.PlayUntil(() => GamePref.sInstance.CurrentLevel == 2, 60));
        var texts = GameDriver.Texts(Host.Program.Screen());
        Assert.Equal(("2", "3"), (texts["cur_level"], texts["next_level"]));
        var saved = DDJson.FromJson<MapJson>(File.ReadAllText(path));
        // On a level change, the saved next array becomes the saved current array.
        Assert.Equal(first.next_array[0].arr.Select(p => p.type), saved.cur_array[0].arr.Select(p => p.type));
        Assert.Equal(game.Root.next_new_map.Length, saved.next_array.Length);
        // After the level change the run carries on from stretch 0 without a restart.
        Assert.True(game.PlayUntil(() => game.Player.run && game.Player.exit_start, 10));
        Assert.Equal(("Game", "0"), (game.Screen["state"], game.Screen["stretch"]));

        // After relaunch the game opens in the Start state at level 2 and builds stretch 0 from
        // the saved file.
        game.Relaunch();
        string line = game.Do("wait 1");
        Assert.Equal(("Start", "2", "2"), (GameDriver.Fields(line)["state"], GameDriver.Fields(line)["level"], GameDriver.Texts(line)["cur_level"]));
        Assert.Equal(saved.cur_array[0].arr.Select(p => p.type), game.Root.list_list[0].Select(p => p.piece.type));
    }

    [Fact]
    public void Level_1_freezes_for_the_hold_lesson_and_for_each_turn_until_the_player_does_it()
    {
        using var game = new GameDriver();
        game.StartRun();
        // The loop polls for up to 200 × 0.05 s = 10 s.
        for (int i = 0; i < 200 && !game.Root.drop_flag; i++)
            game.Do("wait 0.05");
        Assert.True(game.Root.drop_flag);
        Vector3 p = game.Player.transform.position;
        game.Do("wait 1");
        // The position stays the same for a full second, so the player is frozen until the hold
        // lesson is done.
        Assert.Equal(p, game.Player.transform.position);
        Assert.Equal(Vector3.zero, game.Root.list_list[0][0].transform.localScale);
        game.Do("hold 0.5");
        // A hold sets input_loog_tap and lets the run go on.
        Assert.True(game.Root.input_loog_tap);

        // The next freeze is a turn tile whose status ends with "+tap" while Speed is 0.
        for (int i = 0; i < 200 && !(game.Player.Speed == 0 && game.Screen["tile"].EndsWith("+tap")); i++)
            game.Do("wait 0.05");
        p = game.Player.transform.position;
        game.Do("wait 1");
        Assert.Equal(p, game.Player.transform.position);
        game.Do("tap");
        game.Do("wait 0.5");
        // Only the tap turns the player and moves it on by more than 0.5.
        Assert.NotEqual(Vector3.forward, game.Player.dir);
        Assert.True(Vector3.Distance(p, game.Player.transform.position) > 0.5f);
    }

    [Fact]
    public void An_obstacle_springs_three_tiles_ahead_and_running_into_it_ends_the_run()
    {
        using var game = new GameDriver();
        game.StartLevel21();
        var tiles = game.Root.list_list[0];
        // The first touchOb tile sets off the obstacle sitting three tiles further on.
        MonoPiece trigger = tiles.First(t => t.piece.touchOb);
        Game_Obstacle ob = tiles[trigger.index + 3].ob;
        Assert.False(ob.touch);
        Assert.True(game.PlayUntil(() => ob.touch, 40));
        Assert.True(ob.gameObject.activeInHierarchy);
        Assert.True(game.WaitForEnd(5));
        // The end of the run is checked through animator layer 0 being in the "Die" state.
        Assert.True(game.Player.ator.GetCurrentAnimatorStateInfo(0).IsName("Die"));
    }

    [Fact]
    public void Each_level_starts_at_its_own_speed_and_the_map_drop_follows_it()
    {
        using var game = new GameDriver();
        game.Do("wait 1");
        // In every row but level 13, drop equals 1/speed, e.g. 2.5 → 0.4. Level 13 pairs 3.3 with
        // 0.35 rather than about 0.303. Comparisons use 3 decimal places.
        foreach (var (level, speed, drop) in new[] { (1, 2.1f, 1 / 2.1f), (10, 2f, 0.5f), (13, 3.3f, 0.35f), (25, 2.5f, 0.4f), (40, 2f, 0.5f) })
        {
            GamePref.sInstance.CurrentLevel = level;
            // The speed setter is called straight after CurrentLevel changes, with no run started.
            game.Player.Func_根据关卡等级设置初始速度();
            Assert.Equal(speed, game.Player.Speed, 3);
            Assert.Equal(drop, game.Root.dropSpeed, 3);
        }
    }
}
