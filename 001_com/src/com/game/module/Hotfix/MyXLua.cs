/*
 * Connects the game's C# code to one XLua Lua environment. StartXLua creates the shared LuaEnv,
 * installs a file loader, runs the LuaMain script and then reads the tick interval that Lua
 * reports. C# reaches Lua by looking up functions in the Lua global table GlobalFun and usually
 * caching them in static delegate fields on first use, so StartXLua must run before any of those
 * wrappers or the GlobalFun property is used. Methods tagged LuaCallCSharp work in the other
 * direction, giving Lua access to views, proto reading, vector math, data tables, model listeners
 * and generic collection creation. Tick limits how often the environment's Tick runs, and a
 * persistent coroutine runner lets Lua wait on Unity yield objects.
 */
using UnityEngine;
using System.Collections;
using XLua;
using System;
using System.IO;
using System.Collections.Generic;
using com.game.module.test;
using System.Reflection;
using PCustomDataType;
using Proto;
using com.game.manager;
using com.u3d.bases.display;
using System.Security.Cryptography;

namespace com.game.module.Hotfix
{
    public static class MyXLua
    {
        public const bool IS_OPEND = true;

        /// <summary>
        /// The single Lua environment shared by every member; it stays null until InitLuaEnv runs,
        /// and every GlobalFun lookup goes through it.
        /// </summary>
        public static LuaEnv luaenv = null;

        /// <summary>
        /// Time.time of the last throttled luaenv.Tick call; it starts at 0, so the first throttled
        /// tick fires once the interval has passed since scene start.
        /// </summary>
        static float collectTime = 0;

        /// <summary>
        /// Seconds between luaenv.Tick calls, as returned by Lua's GetLuaCollectInterval; 0 means
        /// tick on every call.
        /// </summary>
        static float colletInterval = 0;

        /// <summary>
        /// Shared zero-length result that CustomLoader returns for a script it cannot find, so
        /// callers never receive null.
        /// </summary>
        private static byte[] emptyBytes = new byte[0];

        //启动XLua  进入入口Lua脚本
        public static void StartXLua()
        {
            Debug.Log("启动Lua...");
            // The environment must exist before loading, and the interval can only be read after
            // LuaMain has defined GlobalFun.
            InitLuaEnv();
            LoadLuaFile();
            colletInterval = GetLuaCollectInterval();
            Debug.Log("获取Lua Tick 时间：" + colletInterval + "秒");
        }

        //清除掉所有模式
        [CSharpCallLua]
        public delegate void VoidDelegate1();
        static VoidDelegate1 ClearAllMode;
        public static void ClearAllLuaMode()
        {
            // Unlike the cached wrappers below, this looks the function up again on every call.
            ClearAllMode = GlobalFun.Get<VoidDelegate1>("ClearAllMode");
            ClearAllMode();
        }

        [CSharpCallLua]
        public delegate float Delegate1();
        public static float GetLuaCollectInterval()
        {
            // Looked up fresh and not cached, since StartXLua reads it only once.
            Delegate1 m = GlobalFun.Get<Delegate1>("GetLuaCollectInterval");
            return m();
        }

        //加载lua文件
        static void LoadLuaFile()
        {
            // realtimeSinceStartup ignores time scale, so the measured load time is real elapsed
            // seconds.
            float preTime = Time.realtimeSinceStartup;
            // The loader is added before the require so that LuaMain, and everything it requires,
            // is resolved through CustomLoader.
            Debug.Log("加载LuaMain...");
            //添加加载器
            luaenv.AddLoader(CustomLoader);
            //require  C# 环境调用 Lua环境
            luaenv.DoString("require 'LuaMain'");

            Debug.Log("LuaMain 加载完毕 耗时：" + (Time.realtimeSinceStartup - preTime) + " s");
        }

        #region GlobalFun
        [CSharpCallLua]
        public delegate void VoidDelegate2(string viewname);
        [CSharpCallLua]
        public delegate void VoidDelegate3(string cmd, LuaTable msg);
        [CSharpCallLua]
        public delegate void VoidDelegate4(Type data);
        [CSharpCallLua]
        public delegate void VoidDelegate5(BaseDisplay obj);
        [CSharpCallLua]
        public delegate void VoidDelegate6(GameObject go, bool val);

        static VoidDelegate4 destoryInstance;

        [CSharpCallLua]
        public delegate void BaseViewInit(string viewname, GameObject go);
        static BaseViewInit BaseViewInitFun;
        public static void BaseLuaViewInit(string viewName, GameObject go)
        {
            // Lazy binding: the first call fetches BaseViewInit from GlobalFun and later calls
            // reuse the cached delegate, so a later redefinition of that Lua function is not
            // picked up.
            if (BaseViewInitFun == null)
            {
                BaseViewInitFun = GlobalFun.Get<BaseViewInit>("BaseViewInit");
            }
            BaseViewInitFun(viewName, go);
        }
        static LuaTable globalFun = null;
        /// <summary>
        /// Caches the Lua global table GlobalFun on first access; it needs luaenv to exist and
        /// LuaMain to have set that global, and the lookup is retried on later calls for as long as
        /// the cached value is null.
        /// </summary>
        public static LuaTable GlobalFun
        {
            get
            {
                if (globalFun == null)
                {
                    globalFun = luaenv.Global.Get<LuaTable>("GlobalFun");
                }
                return globalFun;
            }
        }

        static VoidDelegate2 BaseViewHandleAfterOpenView;
        public static void BaseLuaViewHandleAfterOpenView(string viewName)
        {
            // Same lazy binding as BaseLuaViewInit; the open, close, update-registration and
            // destroy hooks below each cache their own Lua function.
            if (BaseViewHandleAfterOpenView == null)
            {
                BaseViewHandleAfterOpenView = GlobalFun.Get<VoidDelegate2>("BaseViewHandleAfterOpenView");
            }
            BaseViewHandleAfterOpenView(viewName);
        }

        static VoidDelegate2 BaseViewHandleBeforeCloseView;
        public static void BaseLuaViewHandleBeforeCloseView(string viewName)
        {
            if (BaseViewHandleBeforeCloseView == null)
            {
                BaseViewHandleBeforeCloseView = GlobalFun.Get<VoidDelegate2>("BaseViewHandleBeforeCloseView");
            }
            BaseViewHandleBeforeCloseView(viewName);
        }
        static VoidDelegate2 BaseViewRegisterUpdateHandler;
        public static void BaseLuaViewRegisterUpdateHandler(string viewName)
        {
            if (BaseViewRegisterUpdateHandler == null)
            {
                BaseViewRegisterUpdateHandler = GlobalFun.Get<VoidDelegate2>("BaseViewRegisterUpdateHandler");
            }
            BaseViewRegisterUpdateHandler(viewName);
        }


        static VoidDelegate2 BaseViewCancelUpdateHandler;
        public static void BaseLuaViewCancelUpdateHandler(string viewName)
        {
            if (BaseViewCancelUpdateHandler == null)
            {
                BaseViewCancelUpdateHandler = GlobalFun.Get<VoidDelegate2>("BaseViewCancelUpdateHandler");
            }
            BaseViewCancelUpdateHandler(viewName);
        }



        static VoidDelegate2 BaseLuaViewDestroyFun;
        public static void BaseLuaViewDestroy(string viewName)
        {
            if (BaseLuaViewDestroyFun == null)
            {
                BaseLuaViewDestroyFun = GlobalFun.Get<VoidDelegate2>("BaseLuaViewDestroy");
            }
            BaseLuaViewDestroyFun(viewName);
        }


        /// <summary>
        /// GenFlag.No keeps XLua from generating wrapper code for this member, so Lua reaches it
        /// through reflection; it lets Lua close a view by name.
        /// </summary>
        [LuaCallCSharp(GenFlag.No)]
        public static void CloseViewByLua(string viewName)
        {
            com.game.module.test.BaseLuaView.CloseByLua(viewName);
        }
        [LuaCallCSharp(GenFlag.No)]
        public static void OpenViewByLua(string viewName)
        {
            com.game.module.test.BaseLuaView.OpenByLua(viewName);
        }

        public static void Tick()
        {
            // Before StartXLua has created the environment this does nothing.
            if (luaenv != null)
            {
                // With a zero interval luaenv.Tick runs on every call. Otherwise it runs only
                // after more than colletInterval seconds of scaled Time.time have passed; for
                // example, with an interval of 2 and a last run at 10.0, the next run happens on
                // the first call after 12.0.
                if (colletInterval == 0)
                {
                    luaenv.Tick();
                }
                else
                {
                    if (Time.time - collectTime > colletInterval)
                    {
                        luaenv.Tick();
                        collectTime = Time.time;
                    }
                }
            }
        }

        [LuaCallCSharp(GenFlag.No)]
        public static bool ViewIsOpened(string viewName)
        {
            return (BaseLuaView.CheckIsOpened(viewName));
        }

        [LuaCallCSharp(GenFlag.No)]
        public static void ReadForPType(BaseProto proto, MemoryStream msData, string typeStr, int fromIndex, int end = -1)
        {
            // Reads the fields of the named type from fromIndex up to end (exclusive) into the
            // proto's extra data, keyed by field name. An end of -1 means all remaining fields, so
            // a 5-field type with fromIndex 2 reads fields 2, 3 and 4. Each read advances the
            // stream, so the field order must match the byte layout.
            Describe[] discArray = DataUtil.GetPTypeDesc(typeStr);
            if (end == -1) end = discArray.Length;

            for (int m = fromIndex; m < end; m++)
            {
                Describe describe = discArray[m];

                proto.SetExData(describe.name, DataUtil.ReadObject(describe.type, msData));
            }
        }

        [LuaCallCSharp(GenFlag.No)]
        public static void ReadForProto(BaseProto proto, MemoryStream msData, string name, string typeStr)
        {
            // Converts the type name to its numeric code, then reads one value of that type from
            // the stream and stores it under name.
            int type = DataUtil.GetDataType(typeStr);
            proto.SetExData(name, DataUtil.ReadObject((DataType)type, msData));
        }

        [CSharpCallLua]
        public delegate void GetViewVariables(string viewname, out string url, out int layerType, out int viewType, out bool isDestory, out bool isShowMoney, out int panelId);

        static GetViewVariables BaseLuaViewGetVariablesFun;
        public static void BaseLuaViewGetVariables(string viewname, out string url, out int layerType, out int viewType, out bool isDestory, out bool isShowMoney, out int panelId)
        {
            // Binds once, then Lua fills in a view's settings through the out parameters.
            if (BaseLuaViewGetVariablesFun == null)
            {
                BaseLuaViewGetVariablesFun = GlobalFun.Get<GetViewVariables>("BaseLuaViewGetVariables");
            }
            BaseLuaViewGetVariablesFun(viewname, out url, out layerType, out viewType, out isDestory, out isShowMoney, out panelId);
        }

        [CSharpCallLua]
        //给lua使用
        public delegate void VoidDelegate(GameObject go);


        /// <summary>
        /// Signature used by GetLuaProtoDescribe: Lua returns the module description map and fills
        /// pType through the out parameter.
        /// </summary>
        [CSharpCallLua]
        public delegate System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.List<string>>>> GetProtoDescribe(out Dictionary<string, List<string>> pType);

        static VoidDelegate3 HandleProptoMsgFun;
        public static void HandleProptoMsg(string cmd, LuaTable msg)
        {
            if (HandleProptoMsgFun == null)
            {
                // Binds once, then passes each command string and its message table to Lua's
                // HandleProptoMsg.
                HandleProptoMsgFun = GlobalFun.Get<VoidDelegate3>("HandleProptoMsg");
            }
            HandleProptoMsgFun(cmd, msg);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static object Command(object a, object b, string operate)
        {
            // Lets Lua run operator arithmetic on Unity value types. Only the type and operator
            // pairs handled below produce a result; any other combination returns null. For
            // example, Vector3 (1,2,3) with int 2 and "*" gives (2,4,6).
            object c = null;
            if (a is Vector3 && b is Vector3)
            {
                if (operate == "+")
                {
                    c = (Vector3)a + (Vector3)b;
                }
                else if (operate == "-")
                {
                    c = (Vector3)a - (Vector3)b;
                }
            }
            else if (a is Vector3 && (b is float || b is int))
            {
                if (operate == "*")
                {
                    // Convert.ToSingle accepts both boxed int and float; dividing by 0 gives
                    // infinite or NaN components instead of throwing.
                    c = (Vector3)a * Convert.ToSingle(b);
                }
                else if (operate == "/")
                {
                    c = (Vector3)a / Convert.ToSingle(b);
                }
            }
            else if (a is Matrix4x4 && b is Vector3)
            {
                if (operate == "*")
                {
                    // Converting Vector3 to Vector4 sets w to 0, so the matrix's translation part
                    // does not apply and the result is a Vector4.
                    c = (Matrix4x4)a * (Vector4)(Vector3)b;
                }
            }
            else if (a is Matrix4x4 && b is Matrix4x4)
            {
                if (operate == "*")
                {
                    c = (Matrix4x4)a * (Matrix4x4)b;
                }
            }
            return c;

        }
        [LuaCallCSharp(GenFlag.No)]
        public static object GetDataListByType(string type)
        {
            return com.game.manager.BaseDataMgr.instance.GetDataListByType(type);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static object GetDataById(UInt32 id, string type)
        {
            // BaseDataMgr takes the type first, so the arguments are swapped here.
            return com.game.manager.BaseDataMgr.instance.GetDataById(type, id);
        }


        [LuaCallCSharp(GenFlag.No)]
        public static bool IsDestroyed(this UnityEngine.Object o)
        {
            // Uses UnityEngine.Object's overloaded ==, which also returns true when the native
            // object is destroyed but the C# reference remains, a state a plain nil check from Lua
            // cannot detect.
            return o == null;
        }

        [LuaCallCSharp(GenFlag.No)]
        public static System.Array CreateArrayInstance(Type itemType, int itemCount)
        {
            return System.Array.CreateInstance(itemType, itemCount);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static System.Collections.IList CreateListInstance(System.Type itemType)
        {
            // Builds List<itemType> through reflection so Lua can create a typed generic list it
            // cannot name directly; for example, itemType int yields an empty List<int>.
            var listType = typeof(List<>);
            var concreted = listType.MakeGenericType(itemType);
            var defaultCtor = concreted.GetConstructor(Type.EmptyTypes);
            return (System.Collections.IList)defaultCtor.Invoke(null);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static System.Collections.IDictionary CreateDictionaryInstance(System.Type keyType, System.Type valueType)
        {
            var dictType = typeof(Dictionary<,>);
            // Same approach for Dictionary<keyType, valueType>, returned empty.
            var concreted = dictType.MakeGenericType(keyType, valueType);
            var defaultCtor = concreted.GetConstructor(Type.EmptyTypes);
            return (System.Collections.IDictionary)defaultCtor.Invoke(null);
        }


        public static void GetLuaProtoDescribe(out Dictionary<int, Dictionary<string, List<List<string>>>> mod, out Dictionary<string, List<string>> pType)
        {
            GetProtoDescribe m = GlobalFun.Get<GetProtoDescribe>("GetProtoDescribe");
            mod = m(out pType);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static int GetPlatform()
        {
            return 2;
        }
        static void InitLuaEnv()
        {
            if (luaenv == null)
            {
                // Created only once, so repeated StartXLua calls reuse the same environment.
                luaenv = new LuaEnv();
            }
        }

        static byte[] CustomLoader(ref string filename)
        {
            // Maps a require name to a path: dots become slashes under LuaScripts, so 'ui.Main'
            // becomes LuaScripts/ui/Main. The ref parameter is rewritten so the caller sees the
            // resolved name.
            filename = "LuaScripts/" + filename.Replace('.', '/');
            // The search order is persistentDataPath with .bytes, then with .lua, then a Resources
            // asset, so files in persistent storage take precedence over built-in ones.
            string path = AssetManager.persistentDataPath + "/" + filename + ".bytes";

            //优先去读取本地的lua
            if (!File.Exists(path))
            {
                path = AssetManager.persistentDataPath + "/" + filename + ".lua";
                if (!File.Exists(path))
                {
                    TextAsset txt = (TextAsset)Resources.Load(filename);
                    if (txt != null)
                    {
                        var bytes = txt.bytes;
                        // The asset is unloaded once its bytes are taken, so the loader keeps no
                        // reference to it.
                        Resources.UnloadAsset(txt);
                        return bytes;
                    }
                    else
                    {
                        Debug.LogWarning("Resources加载lua文件失败:" + filename);
                        return emptyBytes;
                    }
                }
            }
            // At this point path names the .bytes or .lua file that was found to exist.
            filename = path;
            if (!File.Exists(filename))
            {
                Debug.LogWarning("加载lua文件失败:" + filename);
                return emptyBytes;
            }

            return File.ReadAllBytes(filename);
        }


        [LuaCallCSharp(GenFlag.No)]
        public static void SendMessage(string cmd, object obj)
        {
            // Forwards Lua messages to the BaseLuaControl singleton unchanged.
            Singleton<com.game.module.test.BaseLuaControl>.Instance.SendMessage(cmd, obj);
        }



        [LuaCallCSharp(GenFlag.No)]
        public static int ReadStringLen(string str)
        {
            // Null and empty both give 0; otherwise the result is the count of UTF-16 chars, which
            // can differ from Lua's byte length for non-ASCII text.
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }
            return str.Length;
        }

        [LuaCallCSharp(GenFlag.No)]
        public static object GetValueFromLuaTable(LuaTable tbl, string key)
        {
            return tbl.Get<string, object>(key);
        }


        [LuaCallCSharp(GenFlag.No)]
        public static DataUpateHandler AddModelListener(IMode mode, DataUpateHandler handler)
        {
            // Returns the same handler so Lua can keep that delegate instance and pass it back to
            // RemoveModelListener.
            mode.AddListener(handler);
            return handler;
        }

        [LuaCallCSharp(GenFlag.No)]
        public static DataUpateHandlerWithParam AddModelListenerWithParam(IMode mode, DataUpateHandlerWithParam handler)
        {
            mode.AddListenerWithParam(handler);
            return handler;
        }

        [LuaCallCSharp(GenFlag.No)]
        public static void RemoveModelListener(IMode mode, DataUpateHandler handler)
        {
            mode.RemoveListener(handler);
        }

        [LuaCallCSharp(GenFlag.No)]
        public static void RemoveModelListenerWithParam(IMode mode, DataUpateHandlerWithParam handler)
        {
            mode.RemoveListenerWithParam(handler);
        }



        public static Coroutine_Runner InitCoroutine()
        {
            // Creates one runner on the first call and keeps it across scene loads with
            // DontDestroyOnLoad; later calls return the same runner.
            if (coroutine_runner == null)
            {
                var obj = TaskManager.CreateCoroutineGameObject();
                GameObject.DontDestroyOnLoad(obj);
                coroutine_runner = obj.AddComponent<Coroutine_Runner>();
            }
            return coroutine_runner;
        }
        static Coroutine_Runner coroutine_runner = null;
        [LuaCallCSharp(GenFlag.No)]
        public class Coroutine_Runner : MonoBehaviour
        {
            public void YieldAndCallback(object to_yield, Action callback)
            {
                StartCoroutine(CoBody(to_yield, callback));
            }

            IEnumerator CoBody(object to_yield, Action callback)
            {
                // An IEnumerator runs as a nested coroutine to completion; anything else, such as
                // a WaitForSeconds or null, is yielded directly. The callback runs only after that
                // wait ends.
                if (to_yield is IEnumerator)
                    yield return StartCoroutine((IEnumerator)to_yield);
                else
                    yield return to_yield;
                callback();
            }
        }
        #endregion
    }
}
