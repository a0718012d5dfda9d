/*
 * Declares the ready view with its asset bundle path and destroy-on-close flag, adding no
 * behaviour beyond BaseView.
 */
using com.game.data;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.JobDuel
{
    public class JobDuelReadyView:BaseView<JobDuelReadyView>
    {
        public override string url
        {
            get
            {
                return "UI/JobDuel/JobDuelReadyView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
    }
}
