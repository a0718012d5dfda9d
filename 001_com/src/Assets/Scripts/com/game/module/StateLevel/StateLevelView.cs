/*
 * Declares an empty StateLevelView that adds nothing to what BaseView provides.
 */
using com.game.module.test;
using UnityEngine;
using UnityEngine.UI;
using PCustomDataType;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.map;
using com.game.data;
using com.game.manager;

namespace Assets.Scripts.com.game.module.StateLevel
{
    public class StateLevelView : BaseView<StateLevelView>
    {
	}
}
