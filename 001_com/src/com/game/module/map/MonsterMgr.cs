using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// The monsters of the current map: looks them up through AppMap, keeps the displays AppMap
    /// takes off (by monster kind) for the next monster of that kind, and tells its listeners
    /// (dataUpdated) when one goes. CanSetAi says whether monsters may run their AI now.
    /// </summary>
    public class MonsterMgr : BaseMode<MonsterMgr>
    {
        public const int MONSTER_REMOVED = 1;

        public static bool CanSetAi = true;

        private readonly Dictionary<int, Stack<MonsterDisplay>> _cache = new Dictionary<int, Stack<MonsterDisplay>>();

        public int LiveMonsterNumber
        {
            get { return AppMap.Instance.GetLiveMonsterNum(); }
        }

        public MonsterVo GetMonster(string id)
        {
            MonsterDisplay display = AppMap.Instance.GetMonster(id);
            return display == null ? null : display.GetVo() as MonsterVo;
        }

        public void RemoveMonster(string id)
        {
            MonsterDisplay display = AppMap.Instance.GetMonster(id);
            if (display == null)
            {
                return;
            }
            AppMap.Instance.remove(display, true);
            this.DataUpdate(MONSTER_REMOVED);
        }

        public void AddMonCache(MonsterDisplay display)
        {
            if (display == null || display.GoBase == null || display.MonsterVo == null)
            {
                return;
            }
            display.GoBase.SetActive(false);
            Stack<MonsterDisplay> stack;
            if (!this._cache.TryGetValue(display.MonsterVo.id, out stack))
            {
                this._cache[display.MonsterVo.id] = stack = new Stack<MonsterDisplay>();
            }
            if (!stack.Contains(display))
            {
                stack.Push(display);
            }
        }

        public MonsterDisplay TryGetMonCache(SysMonsterVo monsterVo)
        {
            Stack<MonsterDisplay> stack;
            if (monsterVo == null || !this._cache.TryGetValue(monsterVo.id, out stack))
            {
                return null;
            }
            while (stack.Count > 0)
            {
                MonsterDisplay display = stack.Pop();
                if (display.GoBase != null)
                {
                    return display;
                }
            }
            return null;
        }

        /// <summary>A "pivot" child over the display's head (the top of its collider) for hud items to hang on.</summary>
        public GameObject CreatePivot(ActionDisplay display)
        {
            if (display == null || display.Controller == null)
            {
                return null;
            }
            GameObject pivot = NGUITools.AddChild(display.Controller.gameObject);
            pivot.name = "pivot";
            float top = display.BoxCollider == null ? 2f : display.BoxCollider.center.y + display.BoxCollider.size.y / 2f;
            float scale = display.GoCloth == null ? 1f : display.GoCloth.transform.localScale.y;
            pivot.transform.localPosition = new Vector3(0f, top * scale + 0.3f, 0f);
            return pivot;
        }

        /// <summary>Every monster on the map stops its AI.</summary>
        public void stop()
        {
            foreach (MonsterDisplay display in AppMap.Instance.GetMonster())
            {
                if (display.Controller != null && display.Controller.AiController != null)
                {
                    display.Controller.AiController.SetAi(false);
                }
            }
        }
    }
}
