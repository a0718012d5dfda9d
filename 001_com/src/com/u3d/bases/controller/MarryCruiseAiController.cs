/*
 * Drives a wedding-cruise float through a chain of SysLoveCarVo waypoints while keeping the second
 * partner seated on the first partner's mount. Each frame, Update pins m_MarryB to a seat bone on
 * m_MarryA's mount and copies A's animation to B when their states differ. If the local player is
 * one of the couple, Update moves the local player to that seat as well. When the action
 * controller is idle, Update restarts the route at m_MarryDisplay.m_pos; each arrival callback
 * then fetches the next row until a lookup returns null. At that point the local player's visuals
 * are restored and the display is disposed.
 */
using UnityEngine;
using com.u3d.bases.display.character;
using com.u3d.bases.controller;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.display.controler;
using com.game.vo;
using com.game.utils;
using com.game.data;

namespace com.u3d.bases.controller
{
    public class MarryCruiseAiController : AiControllerBase
    {
        public ActionControler ActionController;
        public Com.Game.Module.Role.MarryDisplay m_MarryDisplay;
        public Com.Game.Module.Role.RoleDisplay m_MarryA;
        public Com.Game.Module.Role.RoleDisplay m_MarryB;
        /// <summary>
        /// Applied on every route start and at every waypoint, so it replaces the speed set in
        /// Start once the cruise begins.
        /// </summary>
        public int m_MoveSpeed = 400;
        bool isgo = false;
        SysMount m_mountvo;
        Transform m_MountTrans;
        /// <summary>
        /// Earliest Time.time at which Update may restart the route again.
        /// </summary>
        float m_WalkTime;

        /// <summary>
        /// Id of the next SysLoveCarVo row to fetch. With m_pos 3, the route starts at row 3 and
        /// then visits rows 4, 5, 6 and so on until a row is missing.
        /// </summary>
        public uint Cruisen = 1; //当前到达的巡游点
        void Start()
        {
            if (ActionController != null)
                ActionController.MoveSpeed = 1944; //设置移动速度

        }
        void Update()
        {
            if (m_MarryA != null && m_MarryB != null)
            {
                if (m_mountvo == null)
                    m_mountvo = BaseDataMgr.instance.GetDataById<SysMount>(20008);

                if (m_MarryA.GoMount != null)
                {
                    if (m_MountTrans == null)
                    {
                        // Looked up once and cached; bone_path1 of mount row 20008 names the seat
                        // bone.
                        m_MountTrans = m_MarryA.GoMount.transform.Find(m_mountvo.bone_path1);
                    }

                    m_MarryB.GoBase.transform.position = m_MountTrans.position;
                    m_MarryB.GoBase.transform.eulerAngles = m_MarryA.GoBase.transform.eulerAngles;

                    if (m_MarryB.Controller != null && m_MarryB.Controller.ACTControler !=null)
                    {
                        if (m_MarryA.Controller != null && m_MarryA.Controller.ACTControler != null)
                        {
                            if (m_MarryB.Controller.ACTControler.State != m_MarryA.Controller.ACTControler.State)
                            {
                                if ((m_MarryB.Controller != null) && (m_MarryB.Controller.ACTControler != null))
                                {
                                    // Disabling B's controller stops its own Update from running,
                                    // so the clip copied from A with SetImmediately stays in step.
                                    m_MarryB.Controller.enabled = false;
                                    m_MarryB.Controller.ACTControler.MountAnimation = m_MarryA.Controller.ACTControler.MountAnimation;
                                    m_MarryB.Controller.ACTControler.MountType = m_MarryA.Controller.ACTControler.MountType;
                                    m_MarryB.Controller.ACTControler.SetImmediately(m_MarryA.Controller.ACTControler.CurClipName);
                                }
                            }
                        }
                    }

                    if (m_MarryDisplay.m_RoleA.id == MeVo.instance.Id || m_MarryDisplay.m_RoleB.id == MeVo.instance.Id)//情侣是我
                    {
                        if (m_MarryA != null && m_MarryA.GoBase != null && MeVo.instance.Controller.Me.GoBase != null)
                        {
                            MeVo.instance.Controller.Me.GoBase.transform.position = m_MountTrans.position;
                        }
                    }
                }
            }

            // A restart happens only while not walking and at least 0.5 seconds after the previous
            // one, so an idle or finished route is retried at most twice a second.
            if (!ActionController.IsWalking && Time.time > m_WalkTime)
            {
                m_WalkTime = Time.time + 0.5f;
                MarryCruiseStart();
            }
        }
        //巡游开始
        public void MarryCruiseStart()
        {
            if (ActionController != null)//设置移动速度
                ActionController.MoveSpeed = m_MoveSpeed;
            SysLoveCarVo _cv = BaseDataMgr.instance.GetDataById<SysLoveCarVo>(m_MarryDisplay.m_pos);
            Cruisen = m_MarryDisplay.m_pos + 1;
            // The float is snapped to the start row's point before moving, so the route always
            // begins there. Every coordinate is scaled by the same factor.
            ActionController.Me.Pos(_cv.pos[0][0] * 0.62225395f, _cv.pos[0][1] * 0.62225395f);
            ActionController.MoveTo(_cv.pos[0][0] * 0.62225395f, _cv.pos[0][1] * 0.62225395f, MarryCruiseNextPos, false);
        }
        //巡游下一个点
        public void MarryCruiseNextPos(BaseControler c)
        {
            if (ActionController != null)//设置移动速度
                ActionController.MoveSpeed = m_MoveSpeed;
            // The post-increment fetches the current id and then advances it, so each arrival
            // moves one row further.
            SysLoveCarVo _cv = BaseDataMgr.instance.GetDataById<SysLoveCarVo>(Cruisen++);
            if (_cv == null)
            {
                MarryCruiseEnd();
            }
            else
            {
                c.MoveTo(_cv.pos[0][0] * 0.62225395f, _cv.pos[0][1] * 0.62225395f, MarryCruiseNextPos, false);
            }
        }
        //巡游结束
        public void MarryCruiseEnd()
        {
            if (m_MarryDisplay.m_RoleA.id == MeVo.instance.Id || m_MarryDisplay.m_RoleB.id == MeVo.instance.Id)//情侣是我
            {
                MeVo.instance.IsMarryCruise = false;
                MeVo.instance.Controller.Me.GoBase.SetActive(true);
                (MeVo.instance.Controller.Me as PlayerDisplay).SetTitleVisible(true);
                if (MeVo.instance.Controller.GoName != null)
                {
                    MeVo.instance.Controller.GoName.SetActive(true);
                }
                if (MeVo.instance.Controller.Me.GoMount != null)
                {
                    MeVo.instance.Controller.Me.GoMount.SetActive(true);
                }
            }
            // Clearing A and B stops Update's follow-and-sync block from running afterwards.
            m_MarryDisplay.Dispose();
            m_MarryA = m_MarryB = null;
        }
    }
}
