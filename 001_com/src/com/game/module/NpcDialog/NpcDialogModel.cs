/*
 * Holds the current NPC id and task record shared by the NPC dialog flow; NewTaskView reads
 * CurrentNpcId when accepting.
 */
using Assets.Scripts.com.game.module;
using com.game.data;
using com.game.module;
using com.game.module.Task;
using com.game.module.test;
using com.game.sound;
using com.game.vo;
using XLua;

namespace com.game.module.NpcDialog
{
    public class NpcDialogModel : BaseMode<NpcDialogModel>
    {
        public uint CurrentNpcId;
        public TaskVo CurrentTaskVo;
    }
}
