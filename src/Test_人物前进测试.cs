/*
 * Builds a fixed 35-piece path by hand, with one gap and one jump piece. It then loads the bundled
 * map JSON and copies every command from its listCommand scenes, in order, into a
 * DALTELIO_CommandManager, logging the scene count on each pass. OnGUI draws three integer sliders
 * over currentMap: a start segment, an end segment, and a row within the start segment. currentMap
 * must hold at least one Map, because the third slider reads currentMap[index_起点].
 */
using RENLAVO;
using Newtonsoft.Json;
using UnityEngine;

public class Test_人物前进测试 : MonoBehaviour
{
    public int delayDuration;
    public int laserTimingAdjustment;
    public int count;
    public DALTELIO_Player player;
    public enum MapName
    {
        test = 0,
        testSpeeBoostTile,
        testDecreaseSpeedTile,
    }

    public MapName mapName;
    public Map[] currentMap;

    private void Start()
    {


        // Directions run 7 up, 5 left, 7 up, 5 right, then 11 up, with no corner directions
        // between runs.
        Dir[] dirs = new Dir[35];

        dirs[0] = Dir.up;
        dirs[1] = Dir.up;
        dirs[2] = Dir.up;
        dirs[3] = Dir.up;
        dirs[4] = Dir.up;
        dirs[5] = Dir.up;

        dirs[6] = Dir.up;
        dirs[7] = Dir.left;
        dirs[8] = Dir.left;
        dirs[9] = Dir.left;
        dirs[10] = Dir.left;

        dirs[11] = Dir.left;

        dirs[12] = Dir.up;
        dirs[13] = Dir.up;
        dirs[14] = Dir.up;

        dirs[15] = Dir.up;
        dirs[16] = Dir.up;

        dirs[17] = Dir.up;
        dirs[18] = Dir.up;
        dirs[19] = Dir.right;
        dirs[20] = Dir.right;

        dirs[21] = Dir.right;
        dirs[22] = Dir.right;

        dirs[23] = Dir.right;
        dirs[24] = Dir.up;
        dirs[25] = Dir.up;
        dirs[26] = Dir.up;

        dirs[27] = Dir.up;
        dirs[28] = Dir.up;

        dirs[29] = Dir.up;
        dirs[30] = Dir.up;
        dirs[31] = Dir.up;
        dirs[32] = Dir.up;
        dirs[33] = Dir.up;
        dirs[34] = Dir.up;



        Piece[] Map = new Piece[35];
        for (int i = 0; i < Map.Length; i++)
        {
            Map[i] = new Piece();
        }

        for (int i = 0; i < Map.Length; i++)
        {
            Map[i].dir = dirs[i];
            Map[i].type = PieceType.cube;
        }

        Map[0].type = PieceType.start;
        Map[Map.Length - 1].type = PieceType.end;

        // Piece 13 becomes a gap, and piece 32, three from the end, is marked jump.
        Map[13].type = PieceType.empty;

        Map[Map.Length - 3].jump = true;


        MapManager mapManager = new MapManager();

        TextAsset json_temp = DDResourcesDD.Load<TextAsset>("Json/map");

        MapJson map_json = DDJson.FromJson<MapJson>(json_temp.text);

        DALTELIO_CommandManager cm = new DALTELIO_CommandManager();
        
        // The count logged is the number of scenes, repeated once per scene.
        for (int i = 0; i < map_json.listCommand.SceneCommandList.Count; i++)
        {
            Debug.Log(map_json.listCommand.SceneCommandList.Count);
            for (int j = 0; j < map_json.listCommand.SceneCommandList[i].ComanndList.Count; j++)
            {
                
                cm.cm_list.Add(map_json.listCommand.SceneCommandList[i].ComanndList[j]);
            }
        }
        
        // Logs only when piece 15 has jump set.
        if (Map[15].jump)
        {
            Debug.Log(string.Format("15{0}",Map[15].jump));
        }
    }



    public int index_起点;
    public int index_终点;
    public int index_一行;
    private void OnGUI()
    {
        index_起点 = (int)GUILayout.HorizontalSlider(index_起点, 0, currentMap.Length - 1);
        index_终点 = (int)GUILayout.HorizontalSlider(index_终点, 0, currentMap.Length - 1);
        // The row slider's range follows the chosen start segment's length.
        index_一行 = (int)GUILayout.HorizontalSlider(index_一行, 0, currentMap[index_起点].arr.Length - 1);


    }


}
