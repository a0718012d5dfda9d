/*
 * Each frame, snaps this object to the master's elf display. It looks up the elf's game object
 * through the spellbook VO's master display, caches it, then copies its rotation and places itself
 * 0.2 units below it. Until the VO, the master display, the elf display and its game object all
 * exist, Update returns early and retries on the next frame.
 */
using com.game;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// 非置灵AI行为控制器
    /// </summary>
    public class SpellbookAiController : AiControllerBase
    {
        /// 非置灵VO
        public SpellbookVo m_SpellbookVo;
        /// 非置灵自己的行为控制器
        public BaseControler baseControler;
        /// 非置灵的动作管理器，主要是动作的获得和切换
        public ActionMgr m_actionMgr;
        /// 主角身上的置灵宠物，非置灵是根据置灵的方位来移动
        private GameObject elf;

        void Update()
        {
            // Unity's bool conversion treats a destroyed object as false, so a destroyed elf is
            // looked up again.
            if (!elf)
            {
                if (m_SpellbookVo == null || m_SpellbookVo.m_MasterDisplay == null)
                {
                    return;
                }

                BaseDisplay elfBase = m_SpellbookVo.m_MasterDisplay.m_ElfNDisplay;

                if (elfBase == null)
                {
                    return;
                }

                elf = elfBase.GoBase;

                if (!elf)
                {
                    return;
                }
            }


            transform.position = elf.transform.position - new Vector3(0,0.2f,0);
            transform.eulerAngles = elf.transform.eulerAngles;
        }
    }
}
