using System.Collections.Generic;
using com.game.utils;

namespace com.game.data
{
    /// <summary>
    /// A config row read from a raw value buffer: the raw values by field name, as the table gives
    /// them (a number, or a list "[1,2,3]"), which the row's derived getters read.
    /// </summary>
    public abstract class IData
    {
        protected readonly Dictionary<string, string> buffValues = new Dictionary<string, string>();

        /// <summary>The raw value of name as a number; 0 when the row has none.</summary>
        protected int GetFromBuffValueInt(string name)
        {
            string value;
            return this.buffValues.TryGetValue(name, out value) ? int.Parse(value) : 0;
        }

        /// <summary>The raw list of name, parsed into cache on the first call (empty when the row has none).</summary>
        protected int[] GetArray(string name, ref int[] cache)
        {
            if (cache == null)
            {
                string value;
                this.buffValues.TryGetValue(name, out value);
                cache = StringUtils.GetArrayStringToInt(value);
            }
            return cache;
        }
    }
}
