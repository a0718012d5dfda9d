/*
 * Provides a global registry of spawn pools and a lazily created parent transform for pooled
 * objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.Public.PoolManager
{
    public static class PoolManager
    {

        private static GameObject _poolParent = null;
        // The container dictionary (Dictionary<string, SpawnPools>)
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        public static Transform PoolParent
        {
            get
            {
                // Created on first access and kept across scene loads by DontDestroyOnLoad, so
                // later accesses reuse the same object.
                if (_poolParent == null)
                {
                    _poolParent = new GameObject("PoolParent");
                    UnityEngine.Object.DontDestroyOnLoad(_poolParent);
                }
                return _poolParent.transform;
            }
        }
    }
}
