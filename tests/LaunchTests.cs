/*
 * These tests check how the game starts: the start screen of a fresh launch, the run that a tap on
 * it begins, and a relaunch that rebuilds the map saved in the save folder. They also check two
 * parts that are used without the host. ToolRoot sets these up. It clears the engine and the
 * GamePref singleton, points persistentDataPath at a folder and adds a bare GameRoot, so the
 * editor tool and the saved settings can be tested on their own folder.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using RENLAVO;
using UnityEngine;
using Xunit;

/// <summary>Launch, start, resume, the editor tool and the saved settings.</summary>
public class LaunchTests
{
    [Fact]
    public void A_fresh_launch_shows_the_start_screen()
    {
        using var game = new GameDriver();
        string line = game.Do("wait 1");
        var s = GameDriver.Fields(line);
        var texts = GameDriver.Texts(line);
        // A fresh save starts on level 1, stretch 0, on the start tile, with the normal background
        // music.
        Assert.Equal(("Start", "1", "0", "start", "背景音"), (s["state"], s["level"], s["stretch"], s["tile"], s["music"]));
        // The texts show 2 as the next level, with score and food both at zero.
        Assert.Equal(("1", "2", "0", "0"), (texts["cur_level"], texts["next_level"], texts["text_score"], texts["text_food"]));
        Assert.Contains("cliclMask", GameDriver.Buttons(line));
        Assert.NotNull(game.Root.weather);
        var idle = game.Player.ator.GetCurrentAnimatorStateInfo(0);
        // With IsName as the predicate, this passes when the current animator state has any of the
        // three names.
        Assert.Contains(new[] { "Rolling", "Idle1", "Idle2" }, idle.IsName);
    }

    [Fact]
    public void Tapping_the_start_screen_starts_the_run()
    {
        using var game = new GameDriver();
        game.Do("wait 1");
        game.Do("click cliclMask");
        var s = GameDriver.Fields(game.Do("wait 4"));
        Assert.Equal("Game", s["state"]);
        // Four seconds after the tap, the player is past z 1.5 and the camera has begun its shot
        // with no parent transform.
        Assert.True(game.Player.transform.position.z > 1.5f);
        Assert.True(DALTELIO_Camera.Instance.isShot);
        Assert.Null(DALTELIO_Camera.Instance.transform.parent);
    }

    [Fact]
    public void A_new_launch_past_level_1_builds_the_saved_map()
    {
        using var game = new GameDriver();
        game.Do("wait 1");
        // The space key moves to level 11 and writes map.json, which is read below.
        game.Do("key space");
        game.Do("wait 1.5");
        var saved = DDJson.FromJson<MapJson>(File.ReadAllText(Path.Combine(game.SaveFolder, "map.json")));
        // Relaunch quits the engine and boots again on the same folder, so the level and the map
        // must come from what was saved.
        game.Relaunch();
        var s = GameDriver.Fields(game.Do("wait 1"));
        Assert.Equal(("Start", "11"), (s["state"], s["level"]));
        Assert.Equal(saved.cur_array.Length, game.Root.cur_new_map.Length);
        // The tile types of the second stretch must match the saved ones.
        Assert.Equal(saved.cur_array[1].arr.Select(p => p.type), game.Root.list_list[1].Select(p => p.piece.type));
        // list_list holds the current stretches followed by the next ones, so index
        // cur_array.Length is the first next stretch. Its first tile must stand where the saved
        // one does.
        Assert.Equal(saved.next_array[0].arr[0].pos, game.Root.list_list[saved.cur_array.Length][0].transform.position);
    }

    static GameRoot ToolRoot(string folder)
    {
        Engine.Reset();
        // The singleton is cleared so that the next sInstance reads or writes the settings file in
        // the folder set below.
        typeof(GamePref).GetField("_pref", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Application.persistentDataPath = folder;
        return new GameObject("GameRoot").AddComponent<GameRoot>();
    }

    [Fact]
    public void The_editor_tool_writes_level_1_as_two_stretches_with_a_command_on_every_turn_and_jump()
    {
        string folder = Path.Combine(Path.GetTempPath(), "runner-tests", System.Guid.NewGuid().ToString("N"));
        // The tool writes to the relative path below. The folder is therefore created here, and
        // the current directory is moved into it.
        Directory.CreateDirectory(Path.Combine(folder, "Assets/Scene_Main/Resources/Json"));
        string cwd = Directory.GetCurrentDirectory();
        try
        {
            Directory.SetCurrentDirectory(folder);
            GameRoot root = ToolRoot(folder);
            root.Func_在resources预先生成json文件();
            string file = "Assets/Scene_Main/Resources/Json/map.json";
            var map = DDJson.FromJson<MapJson>(File.ReadAllText(file));
            // Level 1 gives two current stretches and three next ones. Each stretch opens on a
            // start tile and closes on an end tile.
            Assert.Equal(2, map.cur_array.Length);
            Assert.Equal(3, map.next_array.Length);
            foreach (Map stretch in map.cur_array.Concat(map.next_array))
            {
                Assert.Equal(PieceType.start, stretch.arr[0].type);
                Assert.Equal(PieceType.end, stretch.arr[stretch.arr.Length - 1].type);
            }
            // The first stretch has no jumps and no obstacles.
            Assert.DoesNotContain(map.cur_array[0].arr, p => p.jump || p.obstacle);

            var commands = new System.Collections.Generic.List<System.Collections.Generic.List<DALTELIO_Command>>();
            root.Func_根据数组生成指令(map.cur_array, ref commands);
            foreach (Map stretch in map.cur_array)
            {
                foreach (Piece p in stretch.arr)
                {
                    bool turn = p.dir == Dir.up_left || p.dir == Dir.up_right || p.dir == Dir.left_up || p.dir == Dir.right_up;
                    // A turning direction or a jump must carry a command, and every other tile
                    // must carry none.
                    Assert.Equal(turn || p.jump, p.com != null);
                }
            }

            // A map that is there already stays as it is.
            File.WriteAllText(file, "kept");
            root.Func_在resources预先生成json文件();
            Assert.Equal("kept", File.ReadAllText(file));
        }
        finally
        {
            // The current directory belongs to the whole process, so it is restored before any
            // other test runs.
            Directory.SetCurrentDirectory(cwd);
            Engine.Reset();
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void GamePref_writes_its_defaults_once_and_reads_every_value_back_after_a_restart()
    {
        string folder = Path.Combine(Path.GetTempPath(), "runner-tests", System.Guid.NewGuid().ToString("N"));
        try
        {
            ToolRoot(folder);
            GamePref pref = GamePref.sInstance;
            // The first sInstance on an empty folder writes playerprefs.txt with these defaults.
            Assert.True(File.Exists(Path.Combine(folder, "playerprefs.txt")));
            Assert.Equal((1, 0, 0, "2000000000000000000000000000", 100, 0), (pref.CurrentLevel, pref.Score, pref.Food_Count, pref.PlayerItemStr, pref.MaxLevel, pref.UsePlayer));
            Assert.Equal((1, 5f, true, false), (pref.OpenBgm, pref.LineState, pref.TouchDy1Visible, pref.WeekSubscription));

            pref.CurrentLevel = 7;
            pref.Food_Count = 300;
            pref.UsePlayer = 3;
            pref.PlayerItemStr = "1200000000000000000000000000";
            pref.OpenBgm = 0;
            pref.LineState = 2.5f;
            pref.TouchDy1Visible = false;
            pref.MonthSubscription = true;
            pref.CurrentState = GameState.End;

            // A second ToolRoot drops the singleton, so the values below are read back from the
            // file rather than from memory.
            ToolRoot(folder);
            pref = GamePref.sInstance;
            Assert.Equal((7, 300, 3, "1200000000000000000000000000"), (pref.CurrentLevel, pref.Food_Count, pref.UsePlayer, pref.PlayerItemStr));
            Assert.Equal((0, 2.5f, false, true, GameState.End), (pref.OpenBgm, pref.LineState, pref.TouchDy1Visible, pref.MonthSubscription, pref.CurrentState));
        }
        finally
        {
            Engine.Reset();
            Directory.Delete(folder, true);
        }
    }
}
