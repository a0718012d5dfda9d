/*
 * Holds one row of this table: an unsigned exp and a signed silver.
 */
using UnityEngine;
using XLua;

namespace com.game.data
{
    [Hotfix]
    public class SysEquipTrans
	{
		
        public uint unikey;
        public uint exp;
        public int silver;
	}
}
