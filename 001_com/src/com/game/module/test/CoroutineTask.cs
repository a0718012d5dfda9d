/*
 * Wraps a TaskManager task so callers can start, stop, pause and query one coroutine through this
 * object. The constructor subscribes to the task's completion and starts the task unless autoStart
 * is false. On completion the Finished event fires first, and then every delegate in onFinish
 * runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.test
{
    public class CoroutineTask : IPlay
    {

        public delegate void FinishedHandler(bool manual);

        public event FinishedHandler Finished;
        public CoroutineTask(IEnumerator c, bool autoStart = true)
        {
            task = TaskManager.CreateTask(c);
            task.Finished += TaskFinished;
            if (autoStart)
                Start();
        }


        /// <summary>
        /// Returns the same list object as onFinish, so adding to either one registers the same
        /// handlers.
        /// </summary>
        public List<EventDelegate> OnEnd{
         get { return onFinish; }
        
        }
        public List<EventDelegate> onFinish = new List<EventDelegate>();

        /// <summary>
        /// Same effect as Start; both call task.Start.
        /// </summary>
        public void Begin()
        {
            task.Start();
        }

        public bool Running
        {
            get
            {
                return task.Running;
            }
        }

        public bool Paused
        {
            get
            {
                return task.Paused;
            }
        }

        public Coroutine Routine
        {
            get
            {
             return  task.Routine;
            }
        }

        public void Start()
        {
            task.Start();
        }
        public void Stop()
        {
            task.Stop();
        }

        public void Pause()
        {
            task.Pause();
        }

        public void Unpause()
        {
            task.Unpause();
        }


        /// <summary>
        /// Passes the task's manual flag through to Finished subscribers before it runs the
        /// onFinish delegates.
        /// </summary>
        private void TaskFinished(bool manual)
        {
            if (Finished != null)
                Finished(manual);
            EventDelegate.Execute(onFinish);
        }

        private TaskManager.TaskState task;
    }
}
