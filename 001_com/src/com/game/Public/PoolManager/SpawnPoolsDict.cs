using System.Collections.Generic;
using UnityEngine;

namespace com.game.Public.PoolManager
{
    /// <summary>The pools by name, each the transform its pooled objects are kept under.</summary>
    public class SpawnPoolsDict : Dictionary<string, Transform>
    {
    }
}
