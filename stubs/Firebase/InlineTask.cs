// Stand-in for the tasks the Firebase SDK returns: already completed, and ContinueWith runs the continuation at once on the calling thread (the game's frame loop), never on a worker thread.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Firebase.Database
{
	// A finished Task whose ContinueWith(Action<Task>) hides Task's own, so the caller's continuation runs inline.
	// An exception thrown by the continuation ends up in the returned task, as with Task.ContinueWith.
	public class InlineTask : Task
	{
		internal InlineTask() : base(() => { })
		{
			RunSynchronously(TaskScheduler.Default);
		}

		public new Task ContinueWith(Action<Task> continuationAction)
		{
			return base.ContinueWith(continuationAction, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
		}
	}

	public class InlineTask<TResult> : Task<TResult>
	{
		internal InlineTask(TResult result) : base(() => result)
		{
			RunSynchronously(TaskScheduler.Default);
		}

		public new Task ContinueWith(Action<Task<TResult>> continuationAction)
		{
			return base.ContinueWith(continuationAction, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
		}
	}
}
