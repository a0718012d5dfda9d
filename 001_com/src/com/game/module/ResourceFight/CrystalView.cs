/*
 *==============================================================================
 *FileName :   CrystalView.cs
 *Description: 资源争夺水晶增产
 *==============================================================================
*/

namespace com.game.module.ResourceFight
{
    using com.game.module.map;
    using com.game.module.test;
    using com.game;
    using com.game.manager;
    using com.game.data;
    using Proto;
    using UnityEngine;

    /// <summary>
    /// Window with close and go buttons. Go moves the player to the map held in mapId.
    /// </summary>
    class CrystalView : BaseView<CrystalView>
    {
        public override string url
        {
            get {return "UI/ResourceFight/TreasureRobView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get {return true; }
        }

        public override ViewLayer layerType
        {
            get {return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// The same 178 is used in Init to look up the SysGuideLimitVo row for this panel's rules
        /// text.
        /// </summary>
        public override int panelID
        {
            get {return 178; }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btnClose").onClick = (GameObject o) => { CloseView(); };
            this.FindInChild<UILabel>("bgs/Sprite/Label").text = LanguageManager.GetWord("CrystalView_100");
            btnGo = FindInChild<Button>("btnGo");
            btnGo.onClick = OnGo;

            var sys =  BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(178);
            // The rules text replaces the label only when the row exists and its rules are not
            // "0". Otherwise the label keeps its asset text.
            if (null != sys && "0" != sys.rules)
            {
                this.FindInChild<UILabel>("Label").text = sys.rules;
            }
        }

        Button btnGo;
        /// <summary>
        /// Stays 15001 until OpenView(uint) replaces it. OnGo reads it at click time.
        /// </summary>
        uint mapId = 15001;
        void OnGo(GameObject obj)
        {
            Singleton<MapMode>.Instance.changeScene(mapId);
        }

        public void OpenView(uint mapId)
        {
            // Stores the map before base.OpenView, so the go button always uses the map this open
            // call was given.
            this.mapId = mapId;
            base.OpenView();
        }
    }
}
