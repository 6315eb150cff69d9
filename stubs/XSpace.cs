// Stand-in for the SGP runtime library: the 3D space's view, camera and audio. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.DirectX;
using SGP.XUtility;

namespace SGP.XSpace
{
	public static class XSpace
	{
		// Waits for every animation thread that was started, but the caller's own.
		public static void JoinAnimationThreads()
		{
			Thread[] threads;
			lock (XAnimationThread.Started)
				threads = XAnimationThread.Started.ToArray();
			foreach (Thread thread in threads)
			{
				if (thread != Thread.CurrentThread)
					thread.Join();
			}
		}
	}

	// The view, filling the window.
	public class XPanel : Control
	{
		private readonly object keyLock = new object();
		private int keyPresses;
		private XSkyBox skyBox;

		public XPanel()
		{
			Dock = DockStyle.Fill;
			ViewportController = new XViewportController();
		}

		public XViewportController ViewportController { get; private set; }

		public XSkyBox SkyBox
		{
			get { return skyBox; }
			set
			{
				skyBox = value;
				XTrace.Write("skybox {0}", value.Textures.ResourceName);
			}
		}

		public void WaitForKey()
		{
			WaitForKey(double.PositiveInfinity);
		}

		// Blocks until the next key press, for at most the given seconds.
		public void WaitForKey(double seconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			lock (keyLock)
			{
				int presses = keyPresses;
				while (keyPresses == presses && watch.Elapsed.TotalSeconds < seconds)
					Monitor.Wait(keyLock, 100);
			}
		}

		// Releases every thread that waits for a key.
		internal void PressKey()
		{
			lock (keyLock)
			{
				keyPresses++;
				Monitor.PulseAll(keyLock);
			}
		}
	}

	public class XBoxTextures
	{
		// No texture is loaded: only the resource's name is kept.
		public XBoxTextures(Type type, string resourceName)
		{
			ResourceName = resourceName;
		}

		public string ResourceName { get; private set; }
	}

	public class XSkyBox
	{
		public XSkyBox(XBoxTextures textures)
		{
			Textures = textures;
		}

		public XBoxTextures Textures { get; private set; }
	}

	public class XViewportMouseControllerState
	{
		public Vector3 Position;
		public Vector3 Angles;

		// A camera state from a position and three angles in degrees.
		public static XViewportMouseControllerState CreateDgr(Vector3 position, float angle1, float angle2, float angle3)
		{
			XViewportMouseControllerState state = new XViewportMouseControllerState();
			state.Position = position;
			state.Angles = new Vector3(angle1, angle2, angle3);
			return state;
		}
	}

	public class XViewportController
	{
		private readonly XViewportMouseControllerState state = new XViewportMouseControllerState();

		// Adds the change to the camera's state over the given seconds.
		public void AnimateRelative(XViewportMouseControllerState change, double seconds)
		{
			Thread.Sleep(TimeSpan.FromSeconds(seconds));
			state.Position += change.Position;
			state.Angles += change.Angles;
			XTrace.Write("camera at {0} angles {1}", state.Position, state.Angles);
		}
	}

	public class XAudioTable
	{
		private readonly Dictionary<string, byte[]> audio = new Dictionary<string, byte[]>();

		// Loads the file, named from the program's folder; there is no sound device, so nothing is played.
		public void AddAudio(string fileName)
		{
			byte[] data = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
			audio[fileName] = data;
			XTrace.Write("audio {0} {1} bytes", fileName, data.Length);
		}
	}
}
