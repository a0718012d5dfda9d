using System;
using System.IO;
using com.game.module;
using com.game.module.test;
using Com.Game.Module.Story;
using UnityEngine;
using Xunit;

namespace Tests.Story
{
    /// <summary>
    /// The story file as StoryControl reads it into its triggers and steps, and the stories it plays
    /// at the moments its callers name.
    /// </summary>
    [Collection("Main")]
    public class StoryTests
    {
        static readonly string Data = Path.Combine(AppContext.BaseDirectory, "../../../../data/StreamingAssets");

        static StoryControl Load()
        {
            // A story another test's monsters started ends as a step leaving the map ends it.
            Singleton<StoryMode>.Instance.DataUpdate(Singleton<StoryMode>.Instance.FORCE_STOP_STORY);
            Frames(() => !Singleton<StoryView>.Instance.IsOpened);
            ViewManager.CloseAllView(true); // the frames below would finish the loads of views other tests left open
            Application.streamingAssetsPath = Data;
            ViewTree.go = ViewTree.go ?? new GameObject("viewtree");
            Singleton<StoryControl>.Instance.LoadStory(File.ReadAllText(Path.Combine(Data, "Design/Story.xml")));
            return Singleton<StoryControl>.Instance;
        }

        // Frames until the condition holds (StoryView's bundle is read in the background).
        static void Frames(Func<bool> until)
        {
            for (int frame = 0; frame < 500 && !until(); frame++)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(10);
            }
        }

        static void ClickTalk(StoryView view)
        {
            Frames(() => view.gameObject != null && view.TalkWindow.activeSelf);
            view.FindInChild<Button>("talk").onClick(null);
        }

        [Fact]
        public void TheHeroArrivingInTheTownsAreaPlaysItsStepsInOrderThenTheCallerGoesOn()
        {
            StoryControl control = Load();
            bool called = false;
            Assert.True(control.PlayHeroArriveStory(10001, new Vector2(16f, 23.5f), () => called = true));
            StoryView view = Singleton<StoryView>.Instance;
            Frames(() => view.gameObject != null && view.TalkWindow.activeSelf);
            Assert.Equal("That hammering must be the Blacksmith.", view.TalkText.text);
            ClickTalk(view);
            Frames(() => view.TalkWindow.activeSelf);
            Assert.Equal("I will see the square first.", view.TalkText.text);
            Assert.False(called);
            ClickTalk(view);
            Frames(() => called);
            Assert.True(called);
            Assert.False(view.IsOpened);
            // A story plays once a session.
            Assert.False(control.PlayHeroArriveStory(10001, new Vector2(16f, 23.5f), null));
        }

        [Fact]
        public void AMomentPlaysTheStoryWhoseTriggerEqualsItAndNoneElse()
        {
            StoryControl control = Load();
            Assert.False(control.PlayHeroArriveStory(10001, new Vector2(20.5f, 25.5f), null));
            Assert.False(control.PlayHeroArriveStory(10002, new Vector2(16f, 23.5f), null));
            Assert.False(control.PlayMonsterBornStory(20001, 20002, null));
            Assert.False(control.PlayExitSceneStory(20001, null));

            bool called = false;
            Assert.True(control.PlayMonsterBornStory(20001, 20001, () => called = true));
            ClickTalk(Singleton<StoryView>.Instance);
            Frames(() => called);
            Assert.True(called);
        }
    }
}
