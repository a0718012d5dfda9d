/*
 * Declares an empty singleton with only a no-argument constructor.
 */
using com.game.module.test;
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;

public class TipsView : Singleton<TipsView>
{
    public TipsView() {

    }
}
