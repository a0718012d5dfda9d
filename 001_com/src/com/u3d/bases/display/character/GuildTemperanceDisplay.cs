/*
 * Shows a figure with the local player's look. GetPlayerVo builds its data from the player's job
 * and sex, with a fixed id and a localized name. After the player setup, AddScript turns the
 * figure, hides every child of its cloth and adds its HUD.
 */
namespace com.u3d.bases.display.character
{
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.vo;
    using System;
    using UnityEngine;

    public class GuildTemperanceDisplay : PlayerDisplay
    {
        public static PlayerVo GetPlayerVo(uint level)
        {
            PlayerVo vo = new PlayerVo {
                Type = 900,
                job = MeVo.instance.job
            };
            SysRoleBaseInfoVo sysRoleBaseInfo = BaseDataMgr.instance.GetSysRoleBaseInfo(vo.job);
            vo.ModelID = sysRoleBaseInfo.Model;
            // The path repeats the model value; for example, model M gives
            // Model/Role/M/Model/M.assetbundle.
            vo.ClothUrl = "Model/Role/" + sysRoleBaseInfo.Model + "/Model/" + sysRoleBaseInfo.Model + ".assetbundle";
            vo.sex = MeVo.instance.sex;
            vo.Id = 0x5f5e0ffL;
            vo.Name = LanguageManager.GetWord("GuildTemperanceDisplay_100");
            vo.Level = (int) level;
            vo.vip = 0;
            vo.guardVO = new GuardVo();
            return vo;
        }

        protected override void AddScript(GameObject go)
        {
            base.AddScript(go);
            this.ChangeDire(8);
            // Hides only the direct children of the cloth, not the cloth itself.
            for (int i = 0; i < this.GoCloth.transform.childCount; i++)
            {
                this.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
            PlayerMgr.InitPlayerHud(this);
        }

        protected override string SortingLayer =>
            "GuildTemperance";
    }
}
