/*
 * Builds a paired display. Role A's model is loaded through SetVo, using a DisplayVo copied from
 * A's job and gear and placed from SysLoveCarVo row 1. Once A's model has loaded, A is put on the
 * MARRY_MOUNT_ID mount and a separate RoleDisplay is created for role B. AddScript, run on A's
 * game object, attaches an ActionControler and a MarryCruiseAiController, and B's load callback
 * later hands both displays to that AI. Dispose tears down B's display before the base display.
 */
using UnityEngine;
using com.game.module;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.game.manager;
using com.game.data;
using com.u3d.bases.controller;
using PCustomDataType;
using Com.Game.Module.Role;
namespace Com.Game.Module.Role
{
    public class MarryDisplay : RoleDisplay
    {

        /// <summary>
        /// Display for the second role. It is created only when m_RoleB is set, and this object
        /// owns it and disposes of it.
        /// </summary>
        private RoleDisplay m_RoleDisplayB;
        public PMapRole m_RoleA;
        public PMapRole m_RoleB;
        public MarryCruiseAiController m_MarryAI;
        /// <summary>
        /// Passed to the AI's Cruisen in AddScript; CreateMarry sets it before loading starts.
        /// </summary>
        public uint m_pos = 1;


        public const uint MARRY_MOUNT_ID = 20008;

        public Transform M_TransformB;

        /// <summary>
        /// Stores both roles and the callback, then starts loading A. loadInitCallBack is kept in
        /// modelControl, and AddScript fires it once.
        /// </summary>
        public void CreateMarry(PMapRole RoleA, PMapRole RoleB, uint pos, ModelControl loadInitCallBack)
        {

            m_RoleA = RoleA;
            m_RoleB = RoleB;
            m_pos = pos;
            SysLoveCarVo item = BaseDataMgr.instance.GetDataById<SysLoveCarVo>(1);
    
            com.u3d.bases.display.vo.DisplayVo vo = new com.u3d.bases.display.vo.DisplayVo();
            vo.Type = 101;
            vo.job = m_RoleA.job;
            SysRoleBaseInfoVo roleBox = BaseDataMgr.instance.GetSysRoleBaseInfo(m_RoleA.job);
            vo.ModelID = roleBox.Model;
            vo.ClothUrl = "Model/Role/" + roleBox.Model + "/Model/" + roleBox.Model + ".assetbundle";
            vo.WeaponId = m_RoleA.weapon;
            vo.WeaponStar = m_RoleA.weaponStar;
            vo.fashionId = m_RoleA.fashion;
            vo.FashionStar = m_RoleA.fashionStar;
            vo.WingId = m_RoleA.wing;
            vo.WingStar = m_RoleA.wingAwakeLevel;
            
            modelControl = loadInitCallBack;
            vo.ModelLoadCallBack = LoadModelCallBack;
            // The start position is the first pair in the car row's pos, with each coordinate
            // scaled by the same factor.
            vo.X = item.pos[0][0] * 0.62225395f;
            vo.Y = item.pos[0][1] * 0.62225395f;

            SetVo(vo, true);
        }

        /// <summary>
        /// Runs after A's model loads. B's controller and AI links are set only in B's own load
        /// callback, which uses m_MarryAI and so depends on AddScript having created it first.
        /// </summary>
        public void LoadModelCallBack(com.u3d.bases.display.BaseDisplay temp)
        {
            
            ChangeMount(MARRY_MOUNT_ID, 1);
          
            if (m_RoleB != null)
            {
                m_RoleDisplayB = new RoleDisplay();
                m_RoleDisplayB.CreateRole(m_RoleB.job, m_RoleB.weapon, m_RoleB.weaponStar,
                    m_RoleB.fashion, m_RoleB.fashionStar, m_RoleB.wing, m_RoleB.wingAwakeLevel,
                    (go) =>
                    {

                        // B's controller reports to B's own display through Me, so B's actions
                        // drive B.
                        m_RoleDisplayB.Controller = go.AddComponent<com.u3d.bases.display.controler.ActionControler>();
                        m_RoleDisplayB.Controller.Me = m_RoleDisplayB;

                        m_MarryAI.m_MarryA = this;
                        m_MarryAI.m_MarryB = m_RoleDisplayB;
                        NGUITools.SetLayer(m_RoleDisplayB.GoBase, LayerMask.NameToLayer("Default"));

                        go.transform.parent = null;
                        go.transform.localRotation = new Quaternion(0, 0, 0, 0);
                        go.transform.localScale = new Vector3(1, 1, 1);
                        go.transform.localPosition = new Vector3(0, 0, 0);
                    }
                );

            }
        }
        /// <summary>
        /// Moves the model to the Default layer and sets every child SpriteRenderer to the Default
        /// sorting layer, raising each sprite's sorting order by 100.
        /// </summary>
        protected override void AddScript(GameObject go)
        {

            NGUITools.SetLayer(GoBase, LayerMask.NameToLayer("Default"));

            Controller = go.AddComponent<com.u3d.bases.display.controler.ActionControler>();
            Controller.Me = this;

            m_MarryAI = go.AddComponent<MarryCruiseAiController>();
            m_MarryAI.Cruisen = m_pos;
            m_MarryAI.ActionController = Controller as com.u3d.bases.display.controler.ActionControler;
   
            m_MarryAI.m_MarryDisplay = this;

            SpriteRenderer[] sprites = go.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer sprite in sprites)
            {
                sprite.sortingLayerName = "Default";
                sprite.sortingOrder += 100;
            }

            go.transform.parent = ViewTree.go.transform;

            go.transform.parent = null;
            go.transform.localRotation = new Quaternion(0, 0, 0, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = new Vector3(Vo.X, Vo.Y);
            if (GoBase != null && GoBase.transform.parent != null)
            {
                GoBase.transform.parent.localEulerAngles = new Vector3(-15f, 0f, 0f);
            }
            // modelControl is cleared after the call, so the creator's callback fires only once.
            if (modelControl != null)
            {
                modelControl(go);
                modelControl = null;
            }
        }

        /// <summary>
        /// B is disposed before base.Dispose, and modelControl is cleared so no stored callback
        /// remains.
        /// </summary>
        public override void Dispose()
        {

            if (m_RoleDisplayB != null)
            {
                m_RoleDisplayB.Dispose();
            }
            m_RoleDisplayB = null;
            modelControl = null;
            base.Dispose();

        }
    }
}
