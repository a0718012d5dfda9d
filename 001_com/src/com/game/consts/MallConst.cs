/*
 * Declares an empty internal class with no members or behavior.
 */
using com.game.data;
using UnityEngine;

namespace com.game.consts
{
    class MallConst
    {
    }
}
