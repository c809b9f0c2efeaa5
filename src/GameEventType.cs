/// <summary>
/// Keys for DDEvent listeners; a listener only hears the member it registered with.
/// </summary>
public enum GameEventType
{

    //一下为推送内容
    NL_能量值变更消息,        //  NL代表NenLIANG能量
    JK_金块值变更消息,        //  JK代表JinKuai金块
    YB_银币值变更消息,        //  YB代表YinBi银币（通常就叫金币）

    进入下一关,
    完成一个地图单元,//又叫吃到了奖牌
    吃食物,
    Diamonds_Number_变更,//钻石

    角色购买消息,
    购买vip更新UI,
    看广告_解锁角色,
    修改速度
}
