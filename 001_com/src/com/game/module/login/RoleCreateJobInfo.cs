/*
 * Shows the title sprite, attribute sprite and description text for one character job on the role
 * creation screen. Init caches the three child widgets, and SetJob, which needs Init to have run
 * first, picks entries from three parallel arrays by job number.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.login
{
    public class RoleCreateJobInfo : SimpleView
    {
        private UISprite title;
        private UILabel lab_desc;
        private UISprite attr;
        private string[] titleImgs = new string[] { "image_title_jianshi", "image_title_fashi", "image_title_qiangshou" };
        private string[] attrImgs = new string[] { "image_infor_jianshi", "image_infor_fashi", "image_infor_qiangshou" };
        private string[] descArr = new string[] { LanguageManager.GetWord("RoleCreateJobInfo_100"), LanguageManager.GetWord("RoleCreateJobInfo_200"), LanguageManager.GetWord("RoleCreateJobInfo_300") };
		
        protected override void Init()
        {
            this.title = this.FindInChild<UISprite>("title");
            this.lab_desc = this.FindInChild<UILabel>("desc");
            this.attr = this.FindInChild<UISprite>("img_attr");
        }

        public void SetJob(int job)
        {
            // Jobs are numbered from 1, so job 2 reads index 1 of each array; any job outside 1 to
            // 3 throws IndexOutOfRangeException.
            int index = job-1;
            this.title.spriteName = this.titleImgs[index];
            this.lab_desc.text = this.descArr[index];
            this.attr.spriteName = this.attrImgs[index];
        }
    }
}
