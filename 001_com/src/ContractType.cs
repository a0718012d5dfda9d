/// <summary>
/// Contract types starting at TYPE_ATK 2, then TYPE_DEF_P 3 and TYPE_DEF_M 4.
/// </summary>
public enum ContractType
{
	TYPE_ATK = 2,
	TYPE_DEF_P,
	TYPE_DEF_M
}
