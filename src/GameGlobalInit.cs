using UnityEngine;

/// <summary>
/// The saved state of the character slots: one character per slot in GamePref.PlayerItemStr,
/// '0' 未购买, '1' 已打开, '2' 已选中, as DALTELIO_Item.Func_初始化 reads them.
/// </summary>
public static class GameGlobalInit
{
    /// <summary>
    /// Writes the state of the slot at index. One character is selected at a time: selecting one
    /// turns the one selected before back to 已打开; opening the selected one keeps it selected.
    /// </summary>
    public static void Func_修改存盘(int index, ItemState state)
    {
        char[] arr = GamePref.sInstance.PlayerItemStr.ToCharArray();
        if (state == ItemState.已打开 && arr[index] == '2')
            return;
        if (state == ItemState.已选中)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == '2')
                {
                    arr[i] = '1';
                }
            }
        }
        arr[index] = (char)('0' + (int)state);
        GamePref.sInstance.PlayerItemStr = new string(arr);
    }
}
