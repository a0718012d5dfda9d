/*
 * Moves the camera's follow target when a followed player dies. RoleDead ignores deaths of anyone
 * the camera isn't following, and does nothing when no living teammate exists. If the local player
 * died, it starts a countdown shown on a label. Otherwise it retargets at once. Update counts down
 * once per second and retargets when the count reaches zero.
 */
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.module.NpcDialog;
using com.game.module.map;
using com.game.vo;
using UnityEngine;


namespace  com.game.module.battle
{
    class ChangeCamaraTORView : BaseView<ChangeCamaraTORView>
    {
        public ChangeCamaraTORView()
        {
        }
        public override string url { get { return "UI/Battle/ChangeCamaraTORView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }
        public override bool waiting { get { return false; } }

        UILabel labChange;
        protected override void Init()
        {
            labChange = FindInChild<UILabel>("change");
            NGUITools.SetActive(labChange, false);
        }
        int time;
        float changeTime;
        /// <summary>
        /// Example: RoleDead sets time 4 and changeTime 0, so the next frame shows 3. One and two
        /// seconds later it shows 2 and 1, and the tick after that hides the label and retargets.
        /// </summary>
        public override void Update()
        {
            if (Time.time > changeTime)
            {
                changeTime = Time.time + 1f;
                if (time > 0)
                {
                    time--;
                    NGUITools.SetActive(labChange, true);
                    labChange.text = time + LanguageManager.GetWord("TeamCopyTipsView_100");
                    if (time == 0)
                    {
                        NGUITools.SetActive(labChange, false);
                        ChangeCameraTarget();
                    }
                }
            }
        }
        /// <summary>
        /// Follows the local player's own object unless their HP is 0. In that case it picks the
        /// first living teammate, falling back to the local object if none is found. The target is
        /// assigned only while npcDisPlay is the zero vector.
        /// </summary>
        private void ChangeCameraTarget()
        {
            var t = AppMap.Instance.me.GoBase.transform;
            if (MeVo.instance.CurHp == 0)
            {
                t = GetTeammateTransform();
            }
            if (t == null)
            {
                t = AppMap.Instance.me.GoBase.transform;
            }
            if (Singleton<NpcDialogView>.Instance.npcDisPlay == Vector3.zero)
                Singleton<MapControl>.Instance.MyCamera.MeTransform = t;
        }
        /// <summary>
        /// Returns the first entry in playerList, in list order, that is not the local player and
        /// has HP above 0, or null if none.
        /// </summary>
        Transform GetTeammateTransform()
        {
            foreach (var item in AppMap.Instance.playerList)
            {
                var vo = item.GetMeVoByType<PlayerVo>();
                if (vo.Id != MeVo.instance.Id && vo.CurHp > 0)
                {
                    return item.GoBase.transform;
                }
            }
            return null;
        }
        public void RoleDead(ulong roleId, Transform transform)
        {
            if (Singleton<MapControl>.Instance.MyCamera.MeTransform != transform)
            {
                return;
            }
            if (GetTeammateTransform() == null)
            {
                return;
            }
            if (roleId == MeVo.instance.Id)
            {
                time = 4;
                changeTime = 0;
            }
            else
            {
                ChangeCameraTarget();
            }
        }
    }
}
