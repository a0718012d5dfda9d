#region using
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#endregion
namespace com.game.module.test
{
	/// <summary>
	/// 携程工具
	/// </summary>
	public class TaskManager : MonoBehaviour
	{
		#region public function
		/// <summary>
		/// Task Manager Component
		/// </summary>
		public static TaskManager singleton;
		/// <summary>
		/// The CreateTask function constructs a new TaskState object using the specified IEnumerator.
		/// Will add the TaskManager component to the CoroutineGameObject if this is the first time the function is called.
		/// </summary>
		public static TaskState CreateTask(IEnumerator coroutine)
		{
			// Created lazily on the first call, so every TaskState built here has a host component
			// to run on.
			if (singleton == null)
			{
				GameObject taskManagerGameObject = CreateCoroutineGameObject();
				DontDestroyOnLoad(taskManagerGameObject);
				singleton = taskManagerGameObject.AddComponent<TaskManager>();
			}
			return new TaskState(coroutine);
		}
		/// <summary>
		/// Constructs the TaskManager GameObject
		/// </summary>
		public static GameObject CreateCoroutineGameObject()
		{
			if (coroutineGameObject==null) 
			{
				coroutineGameObject = new GameObject("TaskManager");
				DontDestroyOnLoad(coroutineGameObject);
			}
			return coroutineGameObject;
		}
		#endregion
		#region private function
		//// Task Manager object
		private static GameObject coroutineGameObject=null;
		#endregion
		#region TaskState
		//=================================================================
		// TaskState Class
		//=================================================================

		/// <summary>
		/// TaskState class provides functionality for a Task object. You can start, pause, unpause, and stop this object's task. 
		/// It also provides an event which will be called when this object's task ends and gives a variable which lets you know if it was manually stopped.
		/// </summary>
		public class TaskState
		{
			#region public function
			/// <summary>
			/// Constructs a TaskState object with the specified Coroutine to control.
			/// </summary>
			/// <param name="c">The IEnumerator to control with TaskState.</param>
			public TaskState(IEnumerator c)
			{
				coroutine = c;
			}

			/// <summary>
			/// Returns the Running property of this task.
			/// </summary>
			public bool Running
			{
				get { return running; }
			}

			/// <summary>
			/// Returns the Paused property of this task.
			/// </summary>
			public bool Paused
			{
				get { return paused; }
			}

			/// <summary>
			/// Returns the UnityEngine.Coroutine of this task.
			/// </summary>
			public Coroutine Routine
			{
				get { return routine; }
			}

			/// <summary>
			/// Delegate for TaskState.Finished events. "Manual" is true if the task was stopped with TaskState.Stop().
			/// </summary>
			public delegate void FinishedHandler(bool manual);

			/// <summary>
			/// Event triggered at the end of the task. "Manual" is true if the task was stopped with TaskState.Stop().
			/// </summary>
			public event FinishedHandler Finished;

			/// <summary>
			/// Pauses the task
			/// </summary>
			public void Pause()
			{
				paused = true;
			}

			/// <summary>
			/// Resumes the task
			/// </summary>
			public void Unpause()
			{
				paused = false;
			}

			/// <summary>
			/// Begins execution of the task, should only be called once unless the task is finished.
			/// </summary>
			public void Start()
			{
				running = true;
				// Needs singleton to exist; a TaskState built with its own constructor before any
				// CreateTask call finds it null here.
				routine = singleton.StartCoroutine(CallWrapper());
			}

			/// <summary>
			/// Halts execution of the task. Cannot be resumed, a new task must be made.
			/// </summary>
			public void Stop()
			{
				// Only sets flags; the wrapper sees them the next time Unity resumes it, then ends
				// and raises Finished with true.
				stopped = true;
				running = false;
			}
			#endregion
			#region private function
			// Next
			private IEnumerator coroutine;
			// Routine
			private Coroutine routine;
			// flag
			private bool running;
			// flag
			private bool paused;
			// flag
			private bool stopped;
			/// <summary>
			/// supplies a wrapper function to track whether a task has ended or not
			/// </summary>
			private IEnumerator CallWrapper()
			{
				IEnumerator enumerator = coroutine;

				// Ends when the inner routine runs out, when it is null, or after Stop.
				while (running)
				{
					// While paused, wait one frame per pass without advancing the inner routine.
					if (paused) yield return null;
					else if (enumerator != null && enumerator.MoveNext()) yield return enumerator.Current;
					else running = false;
				}

				// Invoke Event Handler
				FinishedHandler handler = Finished;
				// Finished was copied first so handlers added or removed during the call do not
				// change this invocation; false is passed when the routine ran to its end.
				if (handler != null)
				{
					handler.Invoke(stopped);
				} 
				yield break;
			}
			#endregion
		}
		#endregion
	}
}
