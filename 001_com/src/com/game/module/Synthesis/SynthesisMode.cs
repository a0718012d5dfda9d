/*
 * Synthesis mode singleton that declares no state or members of its own.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.net.interfaces;

namespace com.game.module.Synthesis
{
    class SynthesisMode : BaseMode<SynthesisMode>
    {
    }
}
