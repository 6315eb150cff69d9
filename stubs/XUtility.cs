// Stand-in for the SGP runtime library: the animation threads.
using System;
using System.Collections.Generic;
using System.Threading;

namespace SGP.XUtility
{
	public interface IXThread
	{
	}

	public delegate void XThreadStart(IXThread thisThread);

	public class XThreadAbortException : Exception
	{
	}

	public class XAnimationThread : IXThread
	{
		// Every animation thread that was started, for XSpace.JoinAnimationThreads.
		internal static readonly List<Thread> Started = new List<Thread>();
		private readonly Thread thread;

		public XAnimationThread(XThreadStart start)
		{
			// A background thread, so that closing the window ends the program.
			thread = new Thread(() => start(this));
			thread.IsBackground = true;
		}

		public void Start()
		{
			lock (Started)
				Started.Add(thread);
			thread.Start();
		}
	}
}
