/*
 * Holds the last breakfast info received from the server and raises the GET_INFO update, so
 * subscribed views redraw from it.
 */
namespace Com.Game.Module.Breakfast
{
    using Com.Game.Module.Lottery;
    using com.game.module.test;
    using Proto;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class BreakfastMode : BaseMode<BreakfastMode>
    {
        public readonly int GET_INFO = 1;
        
        public CampBreakfastInfoMsg_115_31 breakfastInfo;

        public void GetBreakfastInfo(CampBreakfastInfoMsg_115_31 msg)
        {
            // A null message is dropped without notifying anyone, so the previous info stays in
            // place.
            if (msg!=null)
            {
                this.breakfastInfo = msg;
                base.DataUpdate(GET_INFO);
            }
        }

        /// <summary>
        /// Writes each camp entry's fields to the Unity log; a null message logs an error instead.
        /// </summary>
        public  void Test(CampBreakfastInfoMsg_115_31 msg)
        {
            if (msg!=null)
            {
                for (int i = 0; i<msg.signInfo.Count;i++)
                {
                    Debug.Log(msg.signInfo[i].camp);
                    Debug.Log(msg.signInfo[i].orderNum);
                    Debug.Log(msg.signInfo[i].signNum);
                    Debug.Log(msg.signInfo[i].perReward);
                }
            }
            else
            {
                Debug.LogError("null");
            }
            
             
        }
    }
}
