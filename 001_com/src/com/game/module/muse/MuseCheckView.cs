/*
 * Shows one muse's profile, including name, popularity figures and head icon, with buttons to
 * apply as a knight or switch to the muse tab. MyOpenView must be used to open it: it stores the
 * muse both on the view and in MuseMode before OpenView runs, because HandleAfterOpenView reads
 * this.muse to fill the labels and bind the buttons. The close button resets MuseMode.checkMuseID
 * to 0.
 */
using com.game.module.main;
using com.game.module.test;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.game.module.muse
{
	public class MuseCheckView : BaseView<MuseCheckView>
	{
		private Button btn_community, btn_give, btn_apply, btn_close;
		private UILabel lab_server, lab_name, lab_lvl, lab_sum, lab_week;
		private GameObject photo;
        public PCustomDataType.PMuseInfo muse;
        public bool isChoose;

		protected override void Init()
		{
            btn_community = FindInChild<Button>("btn_commuinty");
            btn_apply = FindInChild<Button>("btn_apply");
            btn_close = FindInChild<Button>("btn_close");
            // Closing here clears checkMuseID, while the community button leaves it set to this
            // muse.
            btn_close.onClick = delegate (GameObject o) { CloseView();
                MuseMode.Instance.checkMuseID = 0;
            };
            
            lab_server = FindInChild<UILabel>("server");
            NGUITools.SetActive(lab_server, false);
            lab_name = FindInChild<UILabel>("name");
            lab_lvl = FindInChild<UILabel>("popularLvl");
            lab_sum = FindInChild<UILabel>("sumPopular");
            lab_week = FindInChild<UILabel>("weekPopular");
            photo = FindChild("photo");
		}

        public void MyOpenView(PCustomDataType.PMuseInfo muse,bool isChoose = false)
        {
            MuseMode.Instance.checkMuseID = muse.id;
            MuseMode.Instance.checkMuse = this.muse = muse;
            this.isChoose = isChoose;
            OpenView();
        }

        protected override void HandleAfterOpenView()
		{

            // The handlers are bound again on each open; their closures read this.muse when
            // clicked, so they act on the muse currently shown.
            btn_community.onClick = delegate(GameObject o) {
                CloseView();
                // The id is set again after CloseView, so the muse tab opened next sees this
                // muse's id.
                MuseMode.Instance.checkMuseID = this.muse.id;
                MuseView.Instance.tog_muse.value = true;
            };

            btn_apply.onClick = delegate (GameObject o) {
                MuseMode.Instance.ApplyKnight(this.muse.id);
            };

            lab_name.text = this.muse.name;
            lab_lvl.text = this.muse.hotLvl.ToString();
            lab_sum.text = this.muse.hotSum.ToString();
            lab_week.text = this.muse.hotWeek.ToString();

            // AddMissingComponent reuses the icon component already on the photo object, so
            // repeated opens do not stack components.
            HeadSpriteIcon icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(photo);
            icon.SetInfo(this.muse.id, this.muse.job, muse.customIcon, true, false);
        }
    }
}
