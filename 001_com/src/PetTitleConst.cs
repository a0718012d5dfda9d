/// <summary>
/// Pet title grades numbered 1 to 4: PuTong, GaoJi, XiYou, ChuanShuo.
/// </summary>
public enum PetTitleConst
{
	PuTong = 1,
	GaoJi,
	XiYou,
	ChuanShuo
}
