/*
 * Builds a minimal view on BaseView. It reports an empty url, returns true for isDestroy and sits
 * on the middle layer. Init and the open and close hooks are empty, so opening and closing rely on
 * what BaseView does.
 */
using com.game.data;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using UnityEngine.UI;

namespace com.game.module.test
{
    /// <summary>
    /// <see cref="LevelUpView"/>
    /// </summary>
    public class TemplateBaseView : BaseView<TemplateBaseView>
    {
        public override string url
        {
            get
            {
                return string.Empty;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        /// <summary>
        /// Closing goes straight to the base class.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
        }
        protected override void Init()
        {

        }
        protected override void HandleAfterOpenView()
        {

        }
        protected override void HandleBeforeCloseView()
        {

        }

        /// <summary>
        /// Base Destroy is never called from here, so Destroy does nothing.
        /// </summary>
        public override void Destroy(){}
    }
}
