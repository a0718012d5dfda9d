/*
 * Holds an invited friend's user id and name as two public string fields.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Com.Game.Utils;
using PCustomDataType;

namespace Com.Game.Module.Activity
{
    public class InviteFriend{
        public string userid;
        public string name;
    }
}
