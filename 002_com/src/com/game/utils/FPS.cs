/*
 * Counts frames and, each time more than updateInterval seconds of real time have passed, stores
 * the average frame rate over that span. OnGUI draws the value in a box every GUI pass. Timing
 * uses realtimeSinceStartup, so Time.timeScale does not affect it.
 */
using UnityEngine;

namespace com.game.utils
{
    /// <summary>
    /// fps计数器
    /// </summary>
    public class FPS : MonoBehaviour
    {
        private float time;//计时器
        private int frames;//当前帧数
        public float updateInterval = 0.5f;//更新帧间隔
        public int num = 0;
        public static FPS instance;
        private float lastInterval;
        public static string memory = "query mem";
        private float lastUpdateMemory;
        private float fpsnum = 0;
        public float updateMemoryInterval = 5;
        //初始化
        private void Start()
        {
            //记录开始帧数
            lastInterval = Time.realtimeSinceStartup;
            frames = 0;
            instance = this;
            num = 2;
        }

        private bool showMemory = false;

        void OnGUI()
        {
            GUI.backgroundColor = Color.white;
            GUI.contentColor = Color.white;
            GUI.Box(new Rect(-55, -70, 100, 20), " FPS: " + fpsnum.ToString("f2"));
            
        }

        // Update is called once per frame
        private void Update()
        {
            //计数
            ++frames;
            float timeNow = Time.realtimeSinceStartup;
            //经过的时间 - 开始时间 > 帧间隔 就更新值
            if (timeNow > lastInterval + updateInterval)
            {
                // Average over the span just ended: 30 frames in 0.5 seconds gives 60. The counter
                // and start time then reset for the next span.
                fpsnum = ((float)frames / (timeNow - lastInterval));
                frames = 0;
                lastInterval = timeNow;
            }
        }
    }
}
