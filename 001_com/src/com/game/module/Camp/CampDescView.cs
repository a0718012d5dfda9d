/*
 * Shows the camp description panel: rule text from guide-limit record 320, a sugar count from the
 * loop tasks and a ticket count from CampMode. The labels are filled on open, then patched when
 * CampMode or TaskModel raise dataUpdated. Update polls the server with request 115_21 every 10
 * seconds, and the reply goes into CampMode through CampControl. The mall button opens the camp
 * store in conversion mode.
 */
namespace Com.Game.Module.Camp
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.Mall;
    using com.game.module.Task;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Utils;
    using PCustomDataType;
    using Proto;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class CampDescView : BaseView<CampDescView>
    {
        private UILabel lab_sugar;
        private UILabel lab_salt;
        private UILabel lab_desc;
        private UILabel lab_quan;
        private CampKitchenInfoMsg_115_21 m_RankmsgInfo = Singleton<CampMode>.Instance.m_info;
        /// <summary>
        /// Set when the instance is constructed, so the first 115_21 request goes out about 10
        /// seconds after construction.
        /// </summary>
        private float time = Time.time;

        protected override void Init()
        {
            base.FindInChild<Button>("btnMall").onClick = o => Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion,com.game.consts.StoreShopConst.StoreType.SHOPTYPE_CAMP);
            this.lab_sugar = base.FindInChild<UILabel>("sugar/num");
            this.lab_desc = base.FindInChild<UILabel>("desc");
            this.lab_quan = base.FindInChild<UILabel>("quan/num");
        }

        protected override void HandleAfterOpenView()
        {
            this.lab_desc.text = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(320).rules;
            // Sugar shows the total of the first loop task with type 12, or "0" when the list is
            // empty.
            var list = Singleton<TaskModel>.Instance.TaskLoopInfo.FindAll(i => i.type == 12);
            this.lab_sugar.text = list.Count == 0 ? "0" : list[0].total.ToString();
            this.lab_quan.text = Singleton<CampMode>.Instance.CampTick.ToString();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler. Registering twice without cancelling would make
            // UpdateHandle run twice per event.
            Singleton<CampMode>.Instance.dataUpdated += UpdateHandle;
            Singleton<TaskModel>.Instance.dataUpdated += UpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CampMode>.Instance.dataUpdated -= UpdateHandle;
            Singleton<TaskModel>.Instance.dataUpdated -= UpdateHandle;
        }

        private void UpdateHandle(object sender, int code)
        {
            // Code 30 refreshes only the ticket label and code 10 only the sugar label; any other
            // code changes nothing.
            if (code == 30)
            {
                lab_quan.text = Singleton<CampMode>.Instance.CampTick.ToString();
            }
            else if (code == 10)
            {
                var list = Singleton<TaskModel>.Instance.TaskLoopInfo.FindAll(i => i.type == 12);
                this.lab_sugar.text = list.Count == 0 ? "0" : list[0].total.ToString();
            }
        }

        public override void Update()
        {
            // Resetting time after each send keeps requests about 10 seconds apart. For example, a
            // send at 12.0 s makes the next one fire at the first frame at or after 22.0 s.
            if (Time.time - time >= 10f)
            {               
                Singleton<CampControl>.Instance.Send115_21();
                time = Time.time;
            }
        }
    }
}
