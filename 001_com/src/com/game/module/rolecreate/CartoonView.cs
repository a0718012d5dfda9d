/*
 * Runs an intro view that advances on a background click or after 10 seconds without one. The
 * first advance hides map1 and restarts the timer. The next advance opens RoleCreateView with a
 * callback that closes this view. Update calls OnClick every frame once the timer has passed, and
 * OnClick ignores its argument.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.rolecreate{
    class CartoonView:BaseView<CartoonView> {
        private GameObject map1;
        private GameObject map2;
        private float nexTime;
        private bool _hasClosed=false;
        public override string url
        {
            get
            {
                return "UI/RoleCreate/CartoonView.assetbundle";
            }
        }
		public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            map1 = FindChild("map1");
            map2 = FindChild("map2");
            UIWidgetContainer bg = this.FindInChild<UIWidgetContainer>("bg");
            bg.onClick = OnClick;

            nexTime = Time.time + 10;
        }

        public override void OpenView()
        {
            _hasClosed = false;
            base.OpenView();
        }

        private void OnClick(GameObject obj)
        {
            if (map1.gameObject.activeSelf)
            {
                map1.SetActive(false);
                nexTime = Time.time + 10;
            }
            else if(!_hasClosed)
            {
                // Once nexTime has passed, Update keeps calling OnClick every frame. This flag,
                // reset only in OpenView, stops RoleCreateView from being opened again.
                _hasClosed = true;
                Singleton<RoleCreateView>.Instance.OpenView(false,()=> 
                {
                    CloseView();
                });
            }
        }


        public override void Update()
        {
            if (Time.time > nexTime)
            {
                OnClick(null);
            }
        }
    }
}
