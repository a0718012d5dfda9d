/*
 * MonoBehaviour for story roles whose checkDamanage method does nothing.
 */
namespace Com.Game.Module.Story
{
    using UnityEngine;
    using XLua;

    public class StoryRoleEvent : MonoBehaviour
    {

        public void checkDamanage()
        {
        }
    }
}
