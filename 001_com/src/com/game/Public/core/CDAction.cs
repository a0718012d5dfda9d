using UnityEngine;

namespace com.game.Public.core
{
    /// <summary>
    /// CD触发器
    /// </summary>
    public class CDAction   
    {
        /// <summary>
        /// CD持续时长
        /// </summary>
        public float CDTime;
        /// <summary>
        /// 进度
        /// </summary>
        public float progressTime;
        /// <summary>
        /// 是否 冷却中
        /// </summary>
        private bool beg;
        /// <summary>
        /// 触发参数
        /// </summary>
        public object parm;
        /// <summary>
        /// 触发回调
        /// </summary>
        public CDHandler CDHandler;

        public CDAction()
        {
        }
        /// <summary>
        /// 生成CD器
        /// </summary>
        /// <param name="time">CD总时长</param>
        public CDAction(float time)
        {
            CDTime = time;

        }

        /// <summary>
        /// 是否冷却中
        /// </summary>
        public bool IsCD
        {
            get
            {
                return beg;
            }

            set { beg = value; }
        }

        /// <summary>
        /// 循环方法
        /// </summary>
        public void Loop()
        {
            if (IsCD)
            {
                // Uses the frame's delta time, so Loop must be called once per frame.
                progressTime += Time.deltaTime;
                if (progressTime >= CDTime)
                {
                    // Cleared before the callback so the handler can call Start again to restart
                    // the cooldown.
                    IsCD = false;
                    if (this.CDHandler != null)
                    {
                        this.CDHandler.Invoke(this);
                    }
                }
            }
        }

        /// <summary>
        /// 开始冷却
        /// </summary>
        public void Start()
        {
            IsCD = true;
            // Calling Start while already cooling restarts from zero.
            progressTime = 0;
        }

        /// <summary>
        /// CD进度
        /// </summary>
        public float CDRate
        {
            get
            {
                // Fraction remaining, clamped at 0: with CDTime 2 and progressTime 0.5 it returns
                // 0.75.
                float result = progressTime / CDTime;
                return 1 - (result > 1 ? 1 : result);
            }
        }
    }
}
