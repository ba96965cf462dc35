/*
 * Tests shared library pieces: the RGB/HSV conversion, a Configuration subclass saved to disk and
 * read back, a list that gathers added items into one Update event, and a thread queue that runs
 * items in a fixed number of slots and can be aborted. The tests share no objects; only the
 * configuration test touches disk, and it deletes its file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Dranefen.General;
using Dranefen.General.Threading;
using Xunit;

namespace Dranefen.Tests
{
	public class BaseTests
	{
		[Fact]
		public void ImagingRgbHsvRoundTrip()
		{
			float h, s, v;
			// Pure red pins down the scale: hue 0, and saturation and value as fractions from 0 to
			// 1.
			Imaging.RGBtoHSV(255, 0, 0, out h, out s, out v);
			Assert.Equal(0f, h);
			Assert.Equal(1f, s);
			Assert.Equal(1f, v);
			// The grey (90, 90, 90) has zero saturation, so its hue carries nothing, yet the round
			// trip must still give back the exact bytes.
			foreach (var rgb in new[] { new byte[] { 30, 144, 255 }, new byte[] { 200, 10, 120 }, new byte[] { 90, 90, 90 } })
			{
				Imaging.RGBtoHSV(rgb[0], rgb[1], rgb[2], out h, out s, out v);
				byte r, g, b;
				Imaging.HSVtoRGB(h, s, v, out r, out g, out b);
				Assert.Equal(rgb, new[] { r, g, b });
			}
		}

		private sealed class TestConfiguration : Configuration
		{
			public TestConfiguration(string name) : base(name)
			{
			}

			public override void LoadDefaults()
			{
				// Calling the base first keeps its defaults and then adds "size" = "128" beside
				// them.
				base.LoadDefaults();
				Parameters.SetDefaultParameter("size", "128");
			}
		}

		[Fact]
		public void ConfigurationSavesAndReloadsAChangedParameter()
		{
			// A fresh name per run, so the read at the start never finds an earlier run's file (it
			// lives at ApplicationData\Dranefen\name.xml).
			string name = Path.Combine("tests", Guid.NewGuid().ToString("N"));
			var configuration = new TestConfiguration(name);
			Assert.Equal("128", configuration.Parameters.GetParameter("size"));
			string changed = null;
			configuration.ParameterChanged += (s, e) => changed = e.Name;
			// The change is made during the save, and the reload below expects "256", so a value
			// set in SavingConfiguration is written to the file.
			configuration.SavingConfiguration += (s, e) => configuration.Parameters.SetParameter("size", "256");
			configuration.SaveConfiguration();
			Assert.Equal("size", changed);
			try
			{
				Assert.Equal("256", new TestConfiguration(name).Parameters.GetParameter("size"));
			}
			finally
			{
				File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dranefen", name + ".xml"));
			}
		}

		[Fact]
		public void OnIdleUpdateListRaisesUpdateOnceWithAllItems()
		{
			// A forms test before this one may have left its context on the thread; no loop pumps it here.
			SynchronizationContext.SetSynchronizationContext(null);
			var list = new OnIdleUpdateList<int>();
			// With a 1000 ms interval, the five adds 20 ms apart (about 100 ms) should land in one
			// batch.
			list.Interval = 1000;
			var batches = new List<List<int>>();
			// The items are copied inside the handler, because the list is empty once Update has
			// run.
			list.Update += (s, e) => { lock (batches) batches.Add(new List<int>(list)); };
			for (int i = 0; i < 5; i++)
			{
				list.Add(i);
				Thread.Sleep(20);
			}
			// Polls up to 100 × 50 ms = 5 s for the first batch, then waits 1.5 s, past another
			// interval, so a second batch would show.
			for (int i = 0; i < 100 && batches.Count == 0; i++)
				Thread.Sleep(50);
			Thread.Sleep(1500);
			lock (batches)
			{
				Assert.Single(batches);
				Assert.Equal(new[] { 0, 1, 2, 3, 4 }, batches[0]);
			}
			Assert.Empty(list);
		}
			[Fact]
		public void ThreadQueueManagerRunsEveryItemThenAbortDropsWaitingOnes()
		{
			var queue = new ThreadQueueManager(2);
			var done = new List<int>();
			var completed = new ManualResetEvent(false);
			queue.AllThreadsCompleted += (s, e) => completed.Set();
			for (int i = 0; i < 6; i++)
				queue.EnqueueThread(state => { Thread.Sleep(10); lock (done) done.Add((int)state.Parameters[0]); }, i);
			Assert.True(completed.WaitOne(5000));
			done.Sort();
			Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, done);
			Assert.False(queue.IsThreadsRunning);

			// One slot: the first item runs until told to stop, the second waits and must never run.
			queue = new ThreadQueueManager(1);
			var started = new ManualResetEvent(false);
			var aborted = new ManualResetEvent(false);
			bool secondRan = false;
			queue.AllThreadsAborted += (s, e) => aborted.Set();
			// This item ends only when state.Abort turns true, so the test holds only if the soft
			// abort sets that flag.
			queue.EnqueueThread(state => { started.Set(); while (!state.Abort) Thread.Sleep(5); });
			queue.EnqueueThread(state => secondRan = true);
			Assert.True(started.WaitOne(5000));
			queue.Abort(AbortMethods.Soft, true);
			Assert.True(aborted.WaitOne(5000));
			// Waiting first means secondRan is read only after the queue has stopped.
			queue.WaitUntilAllThreadsCompleted();
			Assert.False(secondRan);
		}
	}
}
