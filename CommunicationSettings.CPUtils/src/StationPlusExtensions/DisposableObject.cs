namespace CommunicationSettings.CPUtils.StationPlusExtensions
{
	using System;

	/// <summary>
	/// Base class for objects that release their resources once, in a thread-safe way.
	/// </summary>
	public abstract class DisposableObject : IDisposable
	{
		private readonly object m_SyncRoot = new object();
		private bool m_Disposed;

		/// <summary>
		/// Gets a value whether the object has been disposed.
		/// </summary>
		protected bool IsDisposed
		{
			get
			{
				return m_Disposed;
			}
		}

		/// <summary>
		/// Gets the object used for synchronization.
		/// </summary>
		protected object SyncRoot
		{
			get
			{
				return m_SyncRoot;
			}
		}

		/// <summary>
		/// Releases the allocated resources.
		/// </summary>
		public void Dispose()
		{
			// The flag is set only after DisposeAction returns, so if DisposeAction throws, a
			// later Dispose runs it again.
			lock (m_SyncRoot)
			{
				if (m_Disposed)
				{
					return;
				}

				DisposeAction();
				m_Disposed = true;
			}
		}

		/// <summary>
		/// Disposes the allocated resources.
		/// </summary>
		protected abstract void DisposeAction();
	}
}
