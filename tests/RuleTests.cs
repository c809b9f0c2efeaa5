/*
 * These tests cover engine-level test components and rules of GameRoot and GamePref without
 * booting the host. The exception is the last test, which runs GameDriver on this test's own
 * folder. The constructor resets the engine, drops the GamePref singleton, gives each test a fresh
 * persistentDataPath under the temp folder and collects log texts into logs. Dispose removes the
 * hook and deletes that folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The test components and the rules that the jobs rest on.</summary>
public class RuleTests : System.IDisposable
{
    readonly List<string> logs = new List<string>();

    public RuleTests()
    {
        Engine.Reset();
        typeof(GamePref).GetField("_pref", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "runner-tests", System.Guid.NewGuid().ToString("N"));
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string text, string stackTrace, LogType type) => logs.Add(text);

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        if (Directory.Exists(Application.persistentDataPath))
            Directory.Delete(Application.persistentDataPath, true);
    }

    [Fact]
    public void Test_01_logs_each_update_and_step_until_its_click_stops_time()
    {
        var test = new GameObject("test", typeof(Test_01)).GetComponent<Test_01>();
        Engine.Run(0.5f);
        // Half a second gives 30 frames and 25 fixed steps, which matches 60 frames and 50 fixed
        // steps a second.
        Assert.Equal(30, logs.Count(l => l == "Update"));
        Assert.Equal(25, logs.Count(l => l == "FixedUpdate"));
        test.Click();
        logs.Clear();
        Engine.Run(0.5f);
        // With time stopped, frames still run but fixed steps do not.
        Assert.Equal((30, 0), (logs.Count(l => l == "Update"), logs.Count(l => l == "FixedUpdate")));
    }

    [Fact]
    public void Test_Player_logs_its_numbers_in_order()
    {
        new GameObject("test", typeof(Test_Player));
        Engine.Step();
        // One frame logs the whole sequence in this order.
        Assert.Equal("0 4 4 5 5 7 8 8 9 9 10 22 33 56", string.Join(" ", logs));
    }

    [Fact]
    public void Test_Test_jumps_on_space_and_lands_back_on_the_ground()
    {
        var ground = new GameObject("ground", typeof(BoxCollider));
        ground.GetComponent<BoxCollider>().size = new Vector3(50, 1, 50);
        // A 50 by 1 by 50 box centred half a unit down has its top face at y 0.
        ground.transform.position = Vector3.down * 0.5f;
        var body = new GameObject("body", typeof(Rigidbody), typeof(BoxCollider), typeof(Test_Test));
        // The collider is lifted half a unit so its bottom sits at the body's position. Resting on
        // the ground therefore gives y near 0.
        body.GetComponent<BoxCollider>().center = Vector3.up * 0.5f;
        var test = body.GetComponent<Test_Test>();
        test.run = true;
        Engine.Run(0.5f);
        Assert.InRange(body.transform.position.y, -0.01f, 0.01f);
        // Space is held for a single frame.
        Input.SetKey(KeyCode.Space, true);
        Engine.Step();
        Input.SetKey(KeyCode.Space, false);
        Engine.Run(0.2f);
        Assert.True(test.jump);
        Assert.True(body.transform.position.y > 0.3f);
        // After 1.5 more seconds the jump is over, the body is back on the ground, and it has
        // moved more than 3 units along z.
        Engine.Run(1.5f);
        Assert.False(test.jump);
        Assert.InRange(body.transform.position.y, -0.01f, 0.01f);
        Assert.True(body.transform.position.z > 3f);
    }

    [Fact]
    public void Every_generated_stretch_starts_and_ends_straight_and_marks_a_jump_before_each_gap_and_obstacle()
    {
        var root = new GameObject("GameRoot").AddComponent<GameRoot>();
        foreach (int level in new[] { 1, 5, 12, 30, 60, 100 })
        {
            GamePref.sInstance.CurrentLevel = level;
            // Seeding with the level keeps each level's maps the same from run to run.
            Random.InitState(level);
            for (int n = 0; n < 20; n++)
            {
                // Lengths run from 20 to 96 in steps of 4.
                Piece[] arr = root.Func_生成一个Map(20 + n * 4, true, true, true).arr;
                Assert.Equal(PieceType.start, arr[0].type);
                Assert.Equal(PieceType.end, arr[arr.Length - 1].type);
                // The last three tiles and the first four tiles all point straight up.
                Assert.All(arr.Skip(arr.Length - 3), p => Assert.Equal(Dir.up, p.dir));
                Assert.All(arr.Take(4), p => Assert.Equal(Dir.up, p.dir));
                root.Func_一段存盘点一个指令list(arr);
                for (int i = 1; i < arr.Length; i++)
                {
                    // Every gap or obstacle tile must follow a jump tile whose command also jumps.
                    if (arr[i].type == PieceType.empty || arr[i].obstacle)
                        Assert.True(arr[i - 1].jump && arr[i - 1].com != null && arr[i - 1].com.jump, $"level {level} tile {i}");
                }
            }
        }
    }

    [Fact]
    public void Selecting_a_character_unselects_the_one_before_and_opening_keeps_the_others()
    {
        GamePref pref = GamePref.sInstance;
        GameGlobalInit.Func_修改存盘(3, ItemState.已打开);
        // Digit i holds character i. Opening character 3 writes 1 there, and character 0 keeps its
        // 2.
        Assert.Equal("2001000000000000000000000000", pref.PlayerItemStr);
        GameGlobalInit.Func_修改存盘(3, ItemState.已选中);
        // Selecting character 3 makes its digit 2 and drops character 0 to 1.
        Assert.Equal("1002000000000000000000000000", pref.PlayerItemStr);
        GameGlobalInit.Func_修改存盘(27, ItemState.已打开);
        // Index 27 is the last of the 28 digits.
        Assert.Equal("1002000000000000000000000001", pref.PlayerItemStr);
    }

    [Fact]
    public void While_playing_the_settings_are_written_once_a_second_at_most()
    {
        // The driver shares this test's folder, so the file checked below is the one in
        // persistentDataPath.
        using var game = new GameDriver(Application.persistentDataPath);
        game.Do("wait 2");
        string file = Path.Combine(game.SaveFolder, "playerprefs.txt");
        GamePref.sInstance.Score = 77;
        GamePref.sInstance.Food_Count = 55;
        game.Do("wait 0.5");
        // Half a second after the change, the file still holds no 77.
        Assert.DoesNotContain("\t77", File.ReadAllText(file));
        // After another 0.6 seconds, 1.1 in all, both values are in the file as name, tab, value.
        game.Do("wait 0.6");
        Assert.Contains("Score\t77", File.ReadAllText(file));
        Assert.Contains("Food_Count\t55", File.ReadAllText(file));
    }
}
