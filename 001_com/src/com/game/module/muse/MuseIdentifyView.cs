/*
 * Shows a panel with the player's ID, name, avatar photo and a four-item reward grid, plus an
 * apply button whose state comes from the MuseMode singleton. Init looks up the child widgets once
 * and wires the close, copy and photo buttons. HandleAfterOpenView fills the labels, picks the
 * apply button's text, sprite, collider and click handler from museState and isApply, then
 * refreshes the rewards and the avatar. While the registered handler is attached, avatar-upload
 * events from RoleMode re-run UpdateAvatar.
 */
using com.game.module.main;
using com.game.module.test;
using com.game.module.takePhoto;
using UnityEngine;

namespace com.game.module.muse
{
    /// <summary>
    /// 陪玩认证界面
    /// </summary>
    public class MuseIdentifyView : BaseView<MuseIdentifyView>
    {
        private Button btn_close;
        private Button btn_apply;
        private Button btn_addPhoto;
        private Button btn_copyID;
        private Button btn_copyQQ;
        private Button btn_copyWX;

        private UILabel lab_name;
        private UILabel lab_ID;
        private UILabel lab_describe;
        private UILabel lab_QQ;
        private UILabel lab_WX;

        private UIGrid grid;
        private GameObject isSet;

        HeadSpriteIcon photo;

        /// <summary>
        /// Written by UpdateAvatar from MeVo.custom_icon; it is read only there.
        /// </summary>
        private bool isHaveAvatar = false;

        public MuseIdentifyView()
        {
        }

        public override string url
        {
            get { return "UI/Muse/MuseIdentifyView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return false; }
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = o => { CloseView(); };

            // No click handler is set here; HandleAfterOpenView assigns ApplyOnClick or
            // CreatKnight to it depending on museState.
            btn_apply = FindInChild<Button>("btn_apply");
            btn_addPhoto = FindInChild<Button>("leftInfo/btn_addPhoto");
            btn_addPhoto.onClick = AddPhotoOnClick;

            btn_copyID = FindInChild<Button>("leftInfo/copy");
            btn_copyID.onClick = CopyIdOnClick;

            btn_copyQQ = FindInChild<Button>("rightInfo/QQ/copy");
            btn_copyQQ.onClick = CopyQQOnClilck;
            btn_copyWX = FindInChild<Button>("rightInfo/weChat/copy");
            btn_copyWX.onClick = CopyWCOnClick;

            lab_name = FindInChild<UILabel>("leftInfo/name");
            lab_ID = FindInChild<UILabel>("leftInfo/ID");
            lab_describe = FindInChild<UILabel>("ritht/discribe");
            lab_QQ = FindInChild<UILabel>("rightInfo/QQ");
            lab_WX = FindInChild<UILabel>("rightInfo/weChat");

            grid = FindInChild<UIGrid>("grid");
            isSet = FindChild("leftInfo/photo/isSet");
            // AddMissingComponent reuses a HeadSpriteIcon already on the object instead of adding
            // a second one.
            photo = FindChild("leftInfo/photo/MyPhoto").AddMissingComponent<HeadSpriteIcon>();
        }

        private void ApplyOnClick(GameObject go)
        {
            // Without a custom icon the player only gets a message; no request is sent and the
            // button stays enabled.
            if (string.IsNullOrEmpty(com.game.vo.MeVo.instance.custom_icon))
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("MuseIdentifyView_600"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                return;
            }

            Singleton<MuseMode>.Instance.ApplyMuse();

            // After the request the button is greyed out and its collider disabled locally.
            // Setting isApply lets HandleAfterOpenView keep it disabled on a later open, before
            // museState changes.
            btn_apply.gameObject.FindInChild<UILabel>("name").text = LanguageManager.GetWord("MuseIdentifyView_100");
            btn_apply.gameObject.FindInChild<UISprite>("background").spriteName = "anniu10";
            btn_apply.GetComponent<BoxCollider>().enabled = false;
            Singleton<MuseMode>.Instance.isApply = true;
        }

        private void CopyIdOnClick(GameObject go)
        {
            // Copies the label text as shown, which HandleAfterOpenView sets from MeVo.Id.
            com.game.AppNet.main.CopyToClickboard(lab_ID.text);
            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("MuseIdentifyView_200"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
        }

        private void CopyQQOnClilck(GameObject go)
        {
            // This view never writes lab_QQ or lab_WX, so the copy handlers copy whatever text
            // those labels already hold.
            com.game.AppNet.main.CopyToClickboard(lab_QQ.text);
            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("MuseIdentifyView_200"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
        }

        private void CopyWCOnClick(GameObject go)
        {
            com.game.AppNet.main.CopyToClickboard(lab_WX.text);
            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("MuseIdentifyView_200"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
        }

        private void CreatKnight(GameObject go)
        {
            // Sends the create request, closes this view and MuseView, then asks MuseMode to
            // refresh its state.
            Singleton<MuseMode> .Instance. CreatKnight();
            CloseView();
            Singleton<MuseView> .Instance. CloseView();
            Singleton<MuseMode> .Instance. RefreshState();
        }

        /// <summary>
        /// 添加形象照
        /// </summary>
        /// <param name="go"></param>
        private void AddPhotoOnClick(GameObject go)
        {
            // Either condition is enough. For example, level 30 with vip 2 opens the selector,
            // while level 39 with vip 1 shows the message. The format arguments 2 and 40 repeat
            // these thresholds, so change both together.
            if (com.game.vo.MeVo.instance.Level >= 40 || com.game.vo.MeVo.instance.vip >= 2)
            {
                Singleton<AvatarSelectView>.Instance.OpenView();
            }
            else
            {
                com.game.Public.Message.MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 40), com.game.Public.Message.MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// 更新发形象照
        /// </summary>
        public void UpdateAvatar()
        {
            // With an icon, the photo is shown and filled while the placeholder and add button are
            // hidden. Without one, the reverse applies and SetInfo is skipped.
            isHaveAvatar = !string.IsNullOrEmpty(com.game.vo.MeVo.instance.custom_icon);
            isSet.SetActive(!isHaveAvatar);
            btn_addPhoto.SetActive(!isHaveAvatar);
            photo.gameObject.SetActive(isHaveAvatar);
            if (isHaveAvatar)
            {
                photo.SetInfo(com.game.vo.MeVo.instance.Id, com.game.vo.MeVo.instance.job, com.game.vo.MeVo.instance.custom_icon, true);
            }
        }

        private void UpdateRewardList()
        {
            // Expects grid children named "0" through "3" and at least four entries in
            // musePassReward; each entry supplies the goods id (key) and the count (val).
            for (int i = 0; i < 4; i++)
            {
                ItemContainer item = NGUITools.FindChild(grid.gameObject, i.ToString()).AddComponent<ItemContainer>();
                item.initContainer();
                item.setGoods(Singleton<MuseMode>.Instance.musePassReward[i].key,0,true);
                item.setItemCount(Singleton<MuseMode>.Instance.musePassReward[i].val,true);
                item.updateGoodsSprite(true);
            }
        }

        protected override void HandleAfterOpenView()
        {
            lab_ID.text = com.game.vo.MeVo.instance.Id.ToString();
            lab_name.text = com.game.vo.MeVo.instance.Name;
            // This branch is checked first, so a local apply wins over every other state. For
            // example, museState 2 with isApply true still shows the disabled MuseIdentifyView_300
            // button. A museState outside 0–2 with isApply false leaves the button as the prefab
            // set it.
            if (Singleton<MuseMode>.Instance.museState == 1||Singleton<MuseMode>.Instance.isApply==true)//已经申请认证
            {
                btn_apply.gameObject.FindInChild<UILabel>("name").text = LanguageManager.GetWord("MuseIdentifyView_300");
                btn_apply.gameObject.FindInChild<UISprite>("background").spriteName = "anniu10";
                btn_apply.GetComponent<BoxCollider>().enabled = false;
            }
            else if (Singleton<MuseMode>.Instance.museState == 2)//认证审核过了
            {
                btn_apply.gameObject.FindInChild<UILabel>("name").text = LanguageManager.GetWord("MuseIdentifyView_400");
                btn_apply.gameObject.FindInChild<UISprite>("background").spriteName = "anniu1";
                btn_apply.GetComponent<BoxCollider>().enabled = true;
                btn_apply.onClick = CreatKnight;
            }
            else if (Singleton<MuseMode>.Instance.museState == 0)
            {
                btn_apply.gameObject.FindInChild<UILabel>("name").text = LanguageManager.GetWord("MuseIdentifyView_500");
                btn_apply.gameObject.FindInChild<UISprite>("background").spriteName = "anniu1";
                btn_apply.GetComponent<BoxCollider>().enabled = true;
                btn_apply.onClick = ApplyOnClick;
            }

            // Rewards and avatar are refreshed on every open, after the button state is set.
            UpdateRewardList();
            UpdateAvatar();
        }

        void RoleModeDataUpdatedWithParam(object sender, int code, object param)
        {
            // Every other RoleMode update code is ignored.
            if (code == Singleton<Com.Game.Module.Role.RoleMode>.Instance.Update_AVATAR_UPLOAD)
            {
                UpdateAvatar();
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Must stay paired with CancelUpdateHandler so the handler is removed when the view is
            // torn down.
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdatedWithParam += RoleModeDataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdatedWithParam -= RoleModeDataUpdatedWithParam;
        }
    }
}
