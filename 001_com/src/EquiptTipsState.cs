/// <summary>
/// Equip tip states: NoBtns 0, BagShow 1, then BagShowCompare 2 through FuncBtns 4.
/// </summary>
public enum EquiptTipsState
{
	NoBtns = 0,
	BagShow = 1,
	BagShowCompare,
	EquipListShow,
	FuncBtns
}
