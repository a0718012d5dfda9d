/*
 * Builds a companion that fights like a player. AddScript gives the root a PlayerControler and
 * adds skill, move, attack, hit, death and follow AI components, each pointed back to that
 * controller and registered on it. The player vo then gets the controller too, so data and display
 * refer to each other. Skill sync reports FOLLOW, and its sorting layer name is Player.
 */
namespace com.u3d.bases.display.character
{
    using com.game;
    using com.game.data;
    using com.game.module.map;
    using Com.Game.Module.Role;
    using com.game.vo;
    using com.u3d.bases.controller;
    using com.u3d.bases.display.controler;
    using com.u3d.bases.display.vo;
    using UnityEngine;

    public class FollowDisplay : PlayerDisplay
    {
        protected override void AddScript(GameObject go)
        {
            if (go.GetComponent<PlayerControler>() == null)
            {
                this.Controller = go.AddComponent<PlayerControler>();
                this.Controller.Me = this;
                this.Controller.SkillController = go.AddComponent<SkillController>();
                this.Controller.SkillController.MeController = (PlayerControler) this.Controller;
                // Init runs only after MeController is set, so the skill controller starts with
                // its owner known.
                this.Controller.SkillController.Init();
                // Reuses the cloth's ActionEventController when present and gives it the same
                // SkillController, so action events reach the skills just built.
                this.Controller.ActionEventController = this.GoCloth.GetComponent<ActionEventController>() ?? this.GoCloth.AddComponent<ActionEventController>();
                this.Controller.ActionEventController.SkillController = this.Controller.SkillController;
                PlayerMoveController controller = go.AddComponent<PlayerMoveController>();
                this.Controller.MoveController = controller;
                PlayerAttackController controller2 = go.AddComponent<PlayerAttackController>();
                controller2.MeController = (ActionControler) this.Controller;
                this.Controller.AttackController = controller2;
                PlayerBeAttackedController controller3 = go.AddComponent<PlayerBeAttackedController>();
                controller3.meController = (ActionControler) this.Controller;
                this.Controller.BeAttackedController = controller3;
                PlayerDeathController controller4 = go.AddComponent<PlayerDeathController>();
                controller4.MeController = (ActionControler) this.Controller;
                this.Controller.DeathController = controller4;
                FollowAIController controller5 = go.AddComponent<FollowAIController>();
                controller5.MeController = (ActionControler) this.Controller;
                this.Controller.AiController = controller5;
                this.BoxCollider = this.GoCloth.GetComponent<BoxCollider>();
                // With the collider disabled, the cloth takes no part in physics or raycasts.
                this.BoxCollider.enabled = false;
                // Ties the vo back to this controller so that code holding only the vo can reach
                // it.
                this.GetMeVoByType<PlayerVo>().Controller = (ActionControler) this.Controller;
            }
        }

        public BaseRoleVo GetVo() => 
            (BaseRoleVo) this.Vo;

        public override SkillSynType GetSkillSynType() => 
            SkillSynType.FOLLOW;

        protected override string SortingLayer =>
            "Player";
    }
}
