using System;
using System.Threading;
using System.Threading.Tasks;
using AsyncSemaphore = System.Threading.SemaphoreSlim;

namespace Mobile.Logging
{
	/// <remarks>
	/// AsyncLocks may not be held while the current task is suspended. Extreme caution
	/// is required when using AsyncLocks from multiple apps or threads.
	/// From https://blogs.msdn.microsoft.com/pfxteam/2012/02/12/building-async-coordination-primitives-part-7-asynclock/
	/// </remarks>
	internal class AsyncLock
	{
		private readonly AsyncSemaphore m_semaphore;
		private readonly Task<Releaser> m_releaser;

		public AsyncLock()
		{
			// Count 1 lets a single caller hold the lock.
			m_semaphore = new AsyncSemaphore(1);
			// A single completed releaser task is cached. It is returned whenever the wait
			// finishes at once, so the uncontended path allocates nothing new.
			m_releaser = Task.FromResult(new Releaser(this));
		}

		public Task<Releaser> LockAsync()
		{
			var wait = m_semaphore.WaitAsync();
			return wait.IsCompleted
				       ? m_releaser
				       : wait.ContinueWith((_, state) => new Releaser((AsyncLock)state),
				                           this, CancellationToken.None,
				                           TaskContinuationOptions.ExecuteSynchronously,
				                           TaskScheduler.Default);
		}

		public struct Releaser : IDisposable
		{
			private readonly AsyncLock m_toRelease;

			internal Releaser(AsyncLock toRelease)
			{
				m_toRelease = toRelease;
			}

			/// <summary>
			/// A default Releaser has no owner, so disposing it releases nothing.
			/// </summary>
			public void Dispose()
			{
				if (m_toRelease != null)
				{
					m_toRelease.m_semaphore.Release();
				}
			}
		}
	}
}
