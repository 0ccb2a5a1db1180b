using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.Logging
{
	/// <remarks>
	/// A semaphore that is waited on asynchronously: waiters queue in order and each Release lets
	/// the next one in. From https://blogs.msdn.microsoft.com/pfxteam/2012/02/12/building-async-coordination-primitives-part-5-asyncsemaphore/
	/// </remarks>
	internal class AsyncSemaphore
	{
		private static readonly Task s_completed = Task.FromResult(true);
		private readonly Queue<TaskCompletionSource<bool>> m_waiters = new Queue<TaskCompletionSource<bool>>();
		private int m_currentCount;

		public AsyncSemaphore(int initialCount)
		{
			m_currentCount = initialCount;
		}

		public Task WaitAsync()
		{
			lock (m_waiters)
			{
				if (m_currentCount > 0)
				{
					--m_currentCount;
					return s_completed;
				}

				var waiter = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
				m_waiters.Enqueue(waiter);
				return waiter.Task;
			}
		}

		public void Release()
		{
			TaskCompletionSource<bool> toRelease = null;
			lock (m_waiters)
			{
				if (m_waiters.Count > 0)
					toRelease = m_waiters.Dequeue();
				else
					++m_currentCount;
			}
			toRelease?.SetResult(true);
		}
	}
}
