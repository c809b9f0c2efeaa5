public enum GameState
{
    Start,
    Game, //游戏进行时
    End     //游戏结束
}

public enum PlayerType
{
    Cat,
    Dog,
    Owl,
    Rat,
    Turtle,
    Chicken,

    cube_bear,//熊
    cube_cat,//猫
    cube_cow,//牛
    cube_dog,//狗
    cube_fox,//狐狸
    cube_goat,//山羊
    cube_goral,//鬣羚
    cube_hippopotamus,//河马
    cube_koala,//考拉
    cube_lion,//狮子
    cube_monkey,//猴子
    cube_orangutan,//猩猩
    cube_panda,//熊猫
    cube_pig,//猪
    cube_rabbit,//兔子
    cube_raccoon,//浣熊
    cube_rhino,     //犀牛
    cube_sheep,     //绵羊
    cube_sloth,     //树懒
    cube_tiger,     //老虎
    cube_turtle   ,     //乌龟  
    cube_wolf,          //狼

    penguin          // 企鹅

}

public enum Player2Type
{
    cube,
    girl,
    animal,
    chiken,
    penigem,
    owl
}

public enum ObType
{
    /// <summary>
    /// Null_Ob is listed first, so it is zero and the value of a default ObType.
    /// </summary>
    Null_Ob,//空
    Cube_3,//3合一
    Cube_5,//5立方体
    Cube_8//8立方体
}

/// <summary>
/// 分享的类型
/// </summary>
public enum ShareType
{
    Native,
    Facebook,
    Twitter,
    Whatsapp
}

public enum ButtonShareState
{
    isClosed,     //关闭状态
    isIcon,       //图标状态
    isShareWindows, //分享窗口状态
}

public enum GameLayerMaskType
{
    /// <summary>
    /// Numbering starts at 1, so main is 2, POPUP9 is 11 and player is 19; zero is not a member.
    /// </summary>
    loading = 1,
    main,
    POPUP1,
    POPUP2,
    POPUP3,
    POPUP4,
    POPUP5,
    POPUP6,
    POPUP7,
    POPUP8,
    POPUP9,
    SELFAD,
    _3D,
    head_frame,
    Ray,
    TimeScale,
    Tips,
    OB,
    player
}

[System.Serializable]
public enum ItemState
{
    /// <summary>
    /// 未购买 is zero, so an unset ItemState reads as not bought.
    /// </summary>
    未购买,
    已打开,
    已选中
}
