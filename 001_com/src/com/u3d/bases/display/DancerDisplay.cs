/*
 * Builds and wires the display for a dancer companion. CreateDancer fills a DancerVo with a type,
 * a model id and asset bundle paths taken from its SysAdvance data, then hands it to SetVo.
 * AddScript then attaches controllers to the created GameObject. It first adds a BaseControler and
 * a DancerAiController, then points Controller at an ActionControler and builds and links its
 * skill, action event and move controllers. Other methods show a relive effect, clear the two
 * attack targets or fill the name labels.
 */
using com.game.module.effect;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.display
{
    public class DancerDisplay : ActionDisplay
    {
        public GameObject GoName;

        public ActionDisplay attackMasterDisplay;

        public ActionDisplay masterAttackDisplay;

        public object Me { get; private set; }

        public DancerDisplay()
        {
        }

        protected override void AddScript(GameObject go)
        {
            // If a BaseControler is already present, the method returns early, so calling it again
            // on the same object adds no second set of components.
            if (go.GetComponent<BaseControler>() != null)
                return;
            Controller = go.AddComponent<BaseControler>();
            Controller.Me = this;
            if (GoName != null)
            {
                Controller.GoName = GoName;
            }

            var mDancerVo = this.GetMeVoByType<DancerVo>();
            var aiController = go.AddComponent<DancerAiController>();
            aiController.baseControler = Controller;

            if (go.GetComponent<ActionControler>() != null)
                return;

            // From here on, Controller refers to the ActionControler. The BaseControler stays on
            // the object and is still held by aiController.baseControler.
            Controller = go.AddComponent<ActionControler>();
            Controller.Me = this;
            aiController.ActionController = (object) Controller as ActionControler;
            aiController.MeController = (object) Controller as ActionControler;
            aiController.dancerVo = this.GetMeVoByType<DancerVo>();
            aiController.actionMgr = GoCloth.GetComponent<ActionMgr>();
            // The component lookup result is used directly, so GoCloth must carry a BoxCollider
            // here. The collider is switched off.
            BoxCollider = GoCloth.GetComponent<BoxCollider>();
            BoxCollider.enabled = false;

            Controller.SkillController = go.AddComponent<SkillController>();
            Controller.SkillController.MeController = (object) Controller as ActionControler;
            // Init is called only after MeController has been assigned.
            Controller.SkillController.Init();

            // An ActionEventController already on the cloth object is reused, and one is added
            // only if none exists. Either way it shares the new SkillController.
            Controller.ActionEventController = GoCloth.GetComponent<ActionEventController>() ??
                                               GoCloth.AddComponent<ActionEventController>();
            Controller.ActionEventController.SkillController = Controller.SkillController;

            var moveController = go.AddComponent<MoveControllerBase>();
            moveController.MeController = (object) Controller as ActionControler;

            Controller.MoveController = moveController;
        }

        public void ShowReliveEffect()
        {
            // No effect is created until the base object exists.
            if (GoBase != null)
            {
                EffectMgr.Instance.CreateMainFollowEffect("999", GoBase,
                    Vector3.zero, true);
            }
        }

        public static DancerDisplay CreateDancer(DancerVo vo)
        {
            if (vo == null)
                return null;
            vo.Type = 10404;
            var mDancerDis = new DancerDisplay();
            // Example: a dancer value of 7 gives ModelID "7" and ClothUrl
            // "Model/Monster/7/Model/7.assetbundle". The material bundle name comes from
            // dancer_res instead.
            vo.ModelID = vo.SysAdvance.dancer.ToString();
            vo.ClothUrl = "Model/Monster/" + vo.ModelID + "/Model/" + vo.ModelID + ".assetbundle";
            vo.Mapping = "Model/Monster/" + vo.ModelID + "/FBX/Materials/" + vo.SysAdvance.dancer_res +
                         ".assetbundle";
            mDancerDis.SetVo(vo, true);
            return mDancerDis;
        }

        public void ClearDancerTarget()
        {
            // Both targets are nulled in one chained assignment.
            attackMasterDisplay = masterAttackDisplay = null;
        }

        public void SetGoName(GameObject goName, string DancerName, string PlayerName, bool isother = false)
        {
            if (goName != null)
            {
                // The player name goes to the child named label, and the dancer name goes to the
                // child named playerName.
                NGUITools.FindInChild<UILabel>(goName, "label").text = PlayerName;
                // The format puts the NGUI color prefix before the name: "[FFFFFF]" when isother
                // is true, "[09C600]" otherwise.
                NGUITools.FindInChild<UILabel>(goName, "playerName").text =
                    string.Format("{1}[{0}]", DancerName, isother ? "[FFFFFF]" : "[09C600]");
            }
        }
    }
}
