/*
 * Shows a title and a text in a window on the high layer. ShowWindow stores both strings and opens
 * the view. Init finds the two labels and wires the close button to CloseView, and each open
 * copies the stored strings into those labels.
 */
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.UpdateAnnounce
{
    /// <summary>The update announcement window: a title, the content and a close button.</summary>
    public class UpdateAnnounceView : BaseView<UpdateAnnounceView>
    {
        private UILabel labTitle;
        private UILabel labContent;
        private string title;
        private string content;

        public override string url
        {
            get { return "UI/UpdateAnnounce/UpdateAnnounceView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public void ShowWindow(string title, string content)
        {
            // Only stored here; the labels receive the text in HandleAfterOpenView.
            this.title = title;
            this.content = content;
            OpenView();
        }

        protected override void Init()
        {
            labTitle = FindInChild<UILabel>("title");
            labContent = FindInChild<UILabel>("content");
            FindInChild<Button>("btn_close").onClick = (GameObject obj) => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            labTitle.text = title;
            labContent.text = content;
        }
    }
}
