/*
 * Shows one boss card group as a cell in the boss book list. Init runs once and wires a click that
 * opens BossBookDetailView with the stored SysBossCardTypeVo. SetVo fills the cell with the name,
 * icon, a localized progress text made from cur and total, and an hhhd sprite shown according to
 * ShowBossBookItem(index).
 */
namespace Assets.Scripts.com.game.module.BossBook
{
    using global::com.game.data;
    using global::com.game.module.test;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class BossBookItem : MonoBehaviour
    {
        private UILabel name;
        private UILabel progress;
        private UISprite icon;
        private UIWidgetContainer container;
        private UISprite hhhd;
        private SysBossCardTypeVo vo;
        private bool isInited;

        public void Init()
        {
            if (!this.isInited)
            {
                this.isInited = true;
                this.name = NGUITools.FindInChild<UILabel>(base.gameObject, "name");
                this.progress = NGUITools.FindInChild<UILabel>(base.gameObject, "progress");
                this.icon = NGUITools.FindInChild<UISprite>(base.gameObject, "touxiang/icon");
                this.hhhd = NGUITools.FindInChild<UISprite>(base.gameObject, "hhhd");
                this.container = NGUITools.FindInChild<UIWidgetContainer>(base.gameObject, null);
                this.container.onClick = new UIWidgetContainer.VoidDelegate(this.OnBtnClick);
            }
        }

        private void OnBtnClick(GameObject go)
        {
            Singleton<BossBookDetailView>.Instance.OpenView(this.vo);
        }

        public void SetVo(BossBookVO vo, int index)
        {
            this.Init();
            // Only the wrapped group vo is kept, because the click handler passes it to the detail
            // view.
            this.vo = vo.vo;
            this.name.text = this.vo.name;
            this.progress.text = string.Format(LanguageManager.GetWord("BossBookItem_200"), vo.cur, vo.total);
            this.icon.spriteName = this.vo.icon.ToString();
            // Visibility depends on the cell index passed in, not on the group data.
            NGUITools.SetActive(this.hhhd, Singleton<BossBookMode>.Instance.ShowBossBookItem(index));
        }
    }
}
