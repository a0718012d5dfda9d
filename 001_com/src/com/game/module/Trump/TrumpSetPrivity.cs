/*
 * Declares two small popup views for a trump set, both on the middle layer and destroyed on close.
 * Each takes a `PTrumpSet` through `OpenView`, keeps it and then opens. `TrumpSetProperty` turns
 * the set's property totals into a label text. `TrumpSetPrivity` wires only its close button and
 * finds its label.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.utils;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 宠物套装属性
    /// </summary>
    class TrumpSetPrivity : BaseView<TrumpSetPrivity>
    {
        private PCustomDataType.PTrumpSet set;
        private UILabel attr;

        public TrumpSetPrivity()
        {
        }

        public override string url
        {
            get { return "UI/Trump/TrumpSetPrivity.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool waiting
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        // Methods
        protected override void Init()
        {
            this.attr = this.FindInChild<UILabel>("attr/value");
            FindInChild<Button>("btn_close").onClick = (go) => CloseView();
        }

        public void OpenView(PCustomDataType.PTrumpSet set)
        {
            // The set is stored before opening so that the open hooks can use it.
            this.set = set;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

    }

    class TrumpSetProperty : BaseView<TrumpSetProperty>
    {
        private PCustomDataType.PTrumpSet set;
        private UILabel attr;

        public TrumpSetProperty()
        {
        }

        public override string url
        {
            get { return "UI/Trump/TrumpSetProperty.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool waiting
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        // Methods
        protected override void Init()
        {
            this.attr = this.FindInChild<UILabel>("attr/value");
            FindInChild<Button>("btn_close").onClick = (go) => CloseView();
        }

        public void OpenView(PCustomDataType.PTrumpSet set)
        {
            // This must come before `base.OpenView()`, because `HandleAfterOpenView` builds the
            // label from this field.
            this.set = set;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // `TrumpLogic` supplies the totals per property for the stored set; this view only
            // formats them.
            Dictionary<PropertyConst, int> dic = TrumpLogic.GetTrumpSetPropertyDic(set);
            Debug.Log(dic.Count);
            string str = string.Empty;
            foreach (KeyValuePair<PropertyConst, int> pair in dic)
            {
                // Zero and negative totals are left out, so a set giving {attack: 30, defence: 0}
                // produces one line: the attack name, a full-width colon and 30.
                if (pair.Value > 0)
                {
                    // Each line takes the property's display name from `VoUtils.GetRoleAttr` and
                    // ends with a newline, including the last line.
                    str += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)pair.Key), pair.Value);
                    str += "\n";
                    Debug.Log(pair.Value);
                }
            }

            // If no total is positive, the label is set to an empty string.
            this.attr.text = str;
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

    }
}
