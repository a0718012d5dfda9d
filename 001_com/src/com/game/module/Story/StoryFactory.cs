
/*
 * Turns the string type tags used by story scripts into new objects. GetEntry builds the trigger
 * entry for an event tag, and GetAction builds the step object for an action tag. Both methods are
 * static and keep no state, so each call creates a fresh instance and no two callers share one.
 * Any tag that is not listed yields null.
 */
namespace Com.Game.Module.Story
{
    public class StoryFactory
    {
        /// <summary>
        /// Tags are compared as whole strings, exactly and case-sensitively, so "Enter_Scene" or
        /// "enter_scene " with a trailing space reaches the default case. A null type also reaches
        /// the default case instead of throwing.
        /// </summary>
        public static ScriptBaseEntry GetEntry(string type)
        {
            switch (type)
            {
                case "enter_scene":
                    return new ScriptEnterSceneEntry();
                case "exit_scene":
                    return new ScriptExitSceneEntry();
                case "start_stage":
                    return new ScriptStartStageEntry();
                case "fight_stage":
                    return new ScriptFightStageEntry();
                case "end_stage":
                    return new ScriptEndStageEntry();
                case "quest_add":
                    return new ScriptReveiveTaskEntry();
                case "quest_finished":
                    return new ScriptFinishTaskEntry();
                case "level_up":
                    return new ScriptLevelUpEntry();
                case "hp_change":
                    return new ScriptHpChangeEntry();
                case "born":
                    return new ScriptBorn();
                case "hero_arrive_area":
                    return new ScriptHeroArriveAreaEntry();
                // The three marriage tags are separate keys, and each builds its own class. Adding
                // a fourth stage needs its own case here.
                case "marriage_start1":
                    return new ScriptMarry1();
                case "marriage_start2":
                    return new ScriptMarry2();
                case "marriage_start3":
                    return new ScriptMarry3();
                case "first_pet":
                    return new ScriptFirstPet();
                default:
                    // An unknown tag returns null instead of throwing, so the caller has to test
                    // the result before using it.
                    return null;
            }
        }

        /// <summary>
        /// The keys mix snake_case ("find_npc", "cam_move") and camelCase ("mapChange",
        /// "leaveDungeon"), and each must be spelled exactly as written here. For example,
        /// "map_change" returns null.
        /// </summary>
        public static BaseAction GetAction(string type)
        {
            switch (type)
            {
                case "talk":
                    // Each action is built with its parameterless constructor and no script data.
                    // The factory returns only the empty object.
                    return new TalkAction();
                case "talk_head":
                    return new TalkHeadAction();
                // "effectOn" and "effect" are different keys because matching uses the whole
                // string. "effectOn" never falls into the "effect" case, and each builds a
                // different class.
                case "effectOn":
                    return new EffectOnAction();
                case "effect":
                    return new EffectAction();
                case "full_effect":
                    return new FullEffectAction();
                case "create":
                    return new CreateAction();
                case "change":
                    return new ChangeAction();
                case "find_monster":
                    return new FindMonsterAction();
                case "find_npc":
                    return new FindNpcAction();
                case "move":
                    return new MoveAction();
                case "jump":
                    return new JumpAction();
                case "visible":
                    return new VisibleAction();
                case "remove":
                    return new RemoveAction();
                case "guide":
                    return new GuideAction();
                case "direction":
                    return new DirectionAction();
                case "lookat":
                    return new LookAtAction();
                case "pose":
                    return new PoseAction();
                case "spell":
                    return new SpellAction();
                case "delay":
                    return new DelayAction();
                case "horse":
                    return new HorseAction();
                case "movie":
                    return new MovieAction();
                case "aside":
                    return new AsideAction();
                case "subtitle":
                    return new SubtitleAction();
                case "cam_move":
                    return new CameraMoveAction();
                case "cam_shock":
                    return new CameraShockAction();
                case "cam_zoom":
                    return new CameraZoomAction();
                case "emotion":
                    return new EmotionAction();
                case "mapChange":
                    return new MapChangeAction();
                case "leaveDungeon":
                    return new LeaveDungeonAction();
                case "playAudio":
                    return new PlayAudioAction();
                case "group":
                    return new GroupAction();
                case "born_monster":
                    return new BornMonsterAction();
                case "model_zoom":
                    return new ModelZoomAction();
                default:
                    // As in GetEntry, an unrecognised action tag gives null rather than an
                    // exception.
                    return null;
            }
        }
    }
}
