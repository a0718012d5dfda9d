/*
 * Pairs a field name with its wire type code, casting the given integer to DataType.
 */
using com.game.module.Hotfix;

public class Describe
{
	public string name;

	public DataType type;

	public Describe(string name, int type)
	{
		this.name = name;
		this.type = (DataType)type;
	}
}
