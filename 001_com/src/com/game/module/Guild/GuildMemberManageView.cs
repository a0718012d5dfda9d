/*
 * A dialog for the guild's join level limit: it opens with the stored limit in the input box, the
 * arrows step it by one, and confirm sends it with the guild's existing auto-accept flag through
 * GuildMode.ModifySetting. LevelChange runs before each step and before sending. It puts back the
 * stored limit when the text is not an integer, and otherwise clamps the value to 48..150. The
 * confirm button is enabled only for players with permission.
 */
namespace Com.Game.Module.Guild
{
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.vo;
    using Proto;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class GuildMemberManageView : BaseView<GuildMemberManageView>
    {
        private UIInput inpLevel;
        private Button btnLeft;
        private Button btnRight;
        private Button btnClose;
        private Button btnModify;

        public GuildMemberManageView()
        {
        }

        protected override void Init()
        {
            inpLevel = this.FindInChild<UIInput>("tanchuang1/inp_level");
            btnLeft = this.FindInChild<Button>("tanchuang1/left");
            btnRight = this.FindInChild<Button>("tanchuang1/right");
            btnClose = this.FindInChild<Button>("tanchuang1/btn_close");
            btnModify = this.FindInChild<Button>("tanchuang1/btn_queding");
            btnLeft.onClick = LeftOnClick;
            btnRight.onClick = RightOnClick;
            btnModify.onClick = ModifyOnClick;
            btnClose.onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // When there is no guild record, the input keeps whatever text it already holds.
            SetDefaultLevel();
            btnModify.isEnabled = Singleton<GuildMode>.Instance.CheckPermission();
        }

        private void SetDefaultLevel()
        {
            GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (item == null || item.info == null)
            {
                return;
            }
            inpLevel.value = item.other.lvlLimit.ToString();
        }

        /// <summary>
        /// The typed text is normalised first, and the stepped value is then checked again. For
        /// example, "48" becomes 47, which CheckLevelValue sets back to "48".
        /// </summary>
        private void LeftOnClick(GameObject go)
        {
            LevelChange();
            int level = int.Parse(inpLevel.value) - 1;
            inpLevel.value = level.ToString();
            CheckLevelValue(level);
        }

        private void RightOnClick(GameObject go)
        {
            LevelChange();
            int level = int.Parse(inpLevel.value) + 1;
            inpLevel.value = level.ToString();
            CheckLevelValue(level);
        }

        private void ModifyOnClick(GameObject go)
        {
            LevelChange();
            GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (item == null || item.info == null)
            {
                return;
            }
            // After LevelChange the text is an integer within 48..150, or the stored limit, so it
            // fits in a byte.
            item.other.lvlLimit = byte.Parse(inpLevel.value);
            // The stored auto-accept flag is sent unchanged, so this dialog changes only the level
            // limit.
            Singleton<GuildMode>.Instance.ModifySetting(item.other.lvlLimit, item.other.autoAcceptStudent);
            MessageManager.Show(LanguageManager.GetWord("GuildMemberManageView_100"), MessageManager.ShowType.NORMAL);
        }

        private void LevelChange()
        {
            int level;
            if (!int.TryParse(inpLevel.value, out level))
            {
                SetDefaultLevel();
                return;
            }
            CheckLevelValue(level);
        }

        /// <summary>
        /// The input is rewritten only when the level is out of range, for example 200 becomes
        /// "150"; values in range are left as typed.
        /// </summary>
        private void CheckLevelValue(int level)
        {
            if (level < 48)
            {
                inpLevel.value = "48";
            }
            else if (level > 150)
            {
                inpLevel.value = "150";
            }
        }

        public override string url
        {
            get
            {
                return "UI/Guild/GuildMemberManage.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }
    }
}
