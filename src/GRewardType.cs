/// <summary>
/// Reward kinds; User.callCDKeyCallback maps each entry's type id onto them.
/// </summary>
public enum GRewardType
{
    添加物品,
    升级物品,
    解锁到指定关卡,
    解锁后面关卡,
    开启全关卡,
    消耗物品,
    类型未知,
}
