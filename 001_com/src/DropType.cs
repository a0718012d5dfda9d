/// <summary>
/// The kind of a drop, the first part of its name ("kind-goods-amount"): DisplayCreater gives
/// kinds 1 and 2 the hp and mp potion models and 700 the coin model; AppMap files 698-700 and 1-2 as drops.
/// </summary>
public enum DropType
{
    HpMedicine = 1,
    MpMedicine = 2,
    Equip = 698,
    Item = 699,
    Gold = 700
}
