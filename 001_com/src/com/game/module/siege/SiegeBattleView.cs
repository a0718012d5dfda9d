/*
 * Runs the in-battle siege panel: kill and death counters, a button that auto-paths to the siege
 * flag, and a button that travels to map 60009. BattleView calls TryOpen, which opens the panel
 * only on a siege map while SiegeMode.status is not 3. On open, UpdateInfo labels the flag button
 * for status 1 or 2 and hides the panel for any other status. DataUpdated code 10 refreshes the
 * counters, and SetActive slides the container between x -250 and 0.
 */
using UnityEngine;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.game.autoroad;

namespace com.game.module.siege
{
    public class SiegeBattleView : BaseView<SiegeBattleView>, BattleViewNode
    {
        
        UILabel lab_kill;
        UILabel lab_die;
        Button btnLeft;
        Button btn_qizi;
        Button btn_city;
        
        GameObject container;

        SkinnedMeshRenderer skin;
        bool isOpen = true;

        protected override void Init()
        {
            skin = FindInChild<SkinnedMeshRenderer>("container/1/BIP/300012");
            // Reassigns the material's shader to the one Shader.Find returns for the same name.
            skin.material.shader = Shader.Find(skin.material.shader.name);
            container = FindChild("container");
            btnLeft = FindInChild<Button>("btnLeft");
            btnLeft.onClick = (o) =>
            {
                // isOpen goes by ref, so the base helper can flip the panel's open state.
                FunctionMenuSwitch(container, ref isOpen, btnLeft);
            };
            lab_kill = FindInChild<UILabel>("container/1/kill");
            lab_die = FindInChild<UILabel>("container/1/die");
            // Both counters show 0 until SiegeMode raises code 10.
            lab_die.text = lab_kill.text = "0";
            btn_qizi = FindInChild<Button>("container/1/btn_qizi");
            btn_qizi.onClick = (o) => {
                this.AutoMove();
            };
            btn_city = FindInChild<Button>("container/1/btn_city");
            btn_city.onClick = (go) => {
                // If the player is already on map 60009, a message is shown instead of changing
                // scene.
                if(MeVo.instance.mapId != 60009)
                    Singleton<MapMode>.Instance.changeScene(60009);
                else
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("SiegeBattleView_100"));
            };
        }


        public void AutoMove()
        {
            // The destination is the flag's map and coordinates held by SiegeMode.
            RunPathVo path = new RunPathVo(Singleton<SiegeMode>.Instance.flagMap, Singleton<SiegeMode>.Instance.flagX, Singleton<SiegeMode>.Instance.flagY);
            // Half a second after the callback runs, the AI's task monster is cleared and half AI
            // is switched on.
            AutoRoad.intance.moveTo(path, (a) => {
                //屏蔽AI目标怪
                vp_Timer.In(0.5f, () =>
                {
                    AppMap.Instance.me.Controller.AiController.SetTaskMonster(null);
                    AppMap.Instance.me.Controller.AiController.SetHalfAi(true);
                }
                );


            }, false);
        }

        private void UpdateInfo()
        {
            // Status 1 and status 2 each pick a button label, and any other status hides the whole
            // panel.
            if (Singleton<SiegeMode>.Instance.status == 1)
            {
                btn_qizi.label.text = LanguageManager.GetWord("SiegeBattleView_200");
            }
            else if (Singleton<SiegeMode>.Instance.status == 2)
            {
                btn_qizi.label.text = LanguageManager.GetWord("SiegeBattleView_300");
            }
            else
            {
                gameObject.SetActive(false);
            }

        }

        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SiegeMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SiegeMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Kills and deaths are both re-read from SiegeMode on this code.
            if (code == 10)   //击杀、死亡
            {
                lab_kill.text = Singleton<SiegeMode>.Instance.killNum.ToString();
                lab_die.text = Singleton<SiegeMode>.Instance.DeadNum.ToString();
            }
        }

        /// <summary>
        /// Grows the object to 1.5 scale over 0.2 s, then snaps it back to scale 1 after 0.3 s.
        /// </summary>
        private void PlayTween(GameObject go)
        {
            go.transform.localScale = Vector3.one;
            TweenScale.Begin(go, 0.2f, new Vector3(1.5f, 1.5f));
            vp_Timer.In(0.3f, () => { go.transform.localScale = Vector3.one; });
        }

		public override ViewLayer layerType { get{return ViewLayer.NoneLayer;} }

        public bool TryOpen(global::com.game.module.battle.BattleView battle)
        {
            // Returns true only on a siege map while status is not 3. In that case it closes the
            // battle's top view, shows the exit button and opens this panel.
            if (MapParser.Instance.IsSiege && Singleton<SiegeMode>.Instance.status != 3)
            {
                battle.CloseTopView();
                Singleton<global::com.game.module.main.MainTopRightView>.Instance.SetShowExit(true);
                OpenView();
                gameObject.SetActive(true);
                return true;
            }
            return false;
        }





        /// <summary>
        /// The tween runs for 0.5 s and keeps the current y and z. True slides the container from x
        /// -250 to 0, and false slides it back.
        /// </summary>
        public void SetActive(bool active)
        {
            if (active)
            {
                Vector3 v = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(-250, v.y, v.z), new Vector3(0, v.y, v.z), 0.5f);
            }
            else
            {
                Vector3 v = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container, new Vector3(0, v.y, v.z), new Vector3(-250, v.y, v.z), 0.5f);
            }
        }
    }
}
