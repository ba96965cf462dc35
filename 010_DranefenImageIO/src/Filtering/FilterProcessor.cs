using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Dranefen.PluginsInterface.Filtering;

namespace Dranefen.ImageIO.Filtering
{
	/// <summary>
	/// Runs a filter plugin over a bitmap, in place: PreProcess, then Process on parts of the rows
	/// (one thread per part), then PostProcess. The plugin reads a copy of the bitmap (source) and
	/// writes the bitmap itself (target).
	/// </summary>
	public sealed class FilterProcessor
	{
		private Bitmap bitmap;
		private int totalThreads = 1;
		private bool enableMultiThreadingOnWait;
		private volatile bool aborted;
		private List<Thread> partThreads = new List<Thread>();

		public FilterProcessor(Bitmap bitmap)
		{
			this.bitmap = bitmap;
		}

		public event EventHandler Failed;
		public event EventHandler Finished;
		public event EventHandler Canceled;
		public event EventHandler<FilterProgressEventArgs> Progress;

		/// <summary>
		/// Gets the processed bitmap (the one given to the constructor).
		/// </summary>
		public Bitmap Bitmap
		{
			get { return bitmap; }
		}

		/// <summary>
		/// Number of threads (parts) the image is processed with; at least 1.
		/// </summary>
		public int TotalThreads
		{
			get { return totalThreads; }
			set { totalThreads = Math.Max(1, value); }
		}

		/// <summary>
		/// If true, <see cref="Apply(FilteringPluginBase, FilterParameters, bool)"/> with wait also uses
		/// <see cref="TotalThreads"/> threads; otherwise it processes on the calling thread.
		/// </summary>
		public bool EnableMultiThreadingOnWait
		{
			get { return enableMultiThreadingOnWait; }
			set { enableMultiThreadingOnWait = value; }
		}

		public void Apply(FilteringPluginBase plugin, FilterParameters parameters, bool wait)
		{
			Apply(plugin, parameters, null, wait);
		}

		/// <summary>
		/// Applies the plugin to the selected areas (null: the whole bitmap). With wait the call returns
		/// when the filter has finished; otherwise it runs in the background and the events tell the end.
		/// </summary>
		public void Apply(FilteringPluginBase plugin, FilterParameters parameters, Rectangle[] selection, bool wait)
		{
			aborted = false;
			if (selection == null || selection.Length == 0)
				selection = new Rectangle[] { new Rectangle(0, 0, bitmap.Width, bitmap.Height) };

			if (wait)
			{
				Run(plugin, parameters, selection, enableMultiThreadingOnWait ? totalThreads : 1, !enableMultiThreadingOnWait);
				return;
			}
			Thread thread = new Thread(delegate() { Run(plugin, parameters, selection, totalThreads, false); });
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Stops a running filter; <see cref="Canceled"/> is raised when it has stopped.
		/// </summary>
		public void Abort()
		{
			aborted = true;
			lock (partThreads)
			{
				foreach (Thread thread in partThreads)
					thread.Abort();
			}
		}

		private void Run(FilteringPluginBase plugin, FilterParameters parameters, Rectangle[] selection, int threads, bool inline)
		{
			Surface target = null;
			Surface source = null;
			try
			{
				target = new Surface(bitmap, Rectangle.Empty);
				source = target.CloneAsReadOnly();
				ProcessArguments args = new ProcessArguments(selection, threads);

				plugin.PreProcess(source, target, parameters, args);
				if (!aborted)
					ProcessParts(plugin, parameters, source, target, args, selection, threads, inline);
				if (!aborted)
					plugin.PostProcess(source, target, parameters, args);
			}
			catch (Exception)
			{
				if (!aborted)
				{
					Release(source, target);
					OnEvent(Failed);
					return;
				}
			}
			Release(source, target);
			OnEvent(aborted ? Canceled : Finished);
		}

		/// <param name="inline">Process on the calling thread (one part), else one thread per part, which <see cref="Abort"/> stops.</param>
		private void ProcessParts(FilteringPluginBase plugin, FilterParameters parameters, Surface source, Surface target, ProcessArguments args, Rectangle[] selection, int threads, bool inline)
		{
			long totalPixels = 0;
			foreach (Rectangle bound in selection)
				totalPixels += (long)bound.Width * bound.Height;

			PartDetails[] parts = new PartDetails[threads];
			for (int i = 0; i < threads; i++)
				parts[i] = new PartDetails(i, selection, threads);

			Exception failure = null;
			lock (partThreads)
			{
				partThreads.Clear();
				foreach (PartDetails part in parts)
				{
					PartDetails p = part;
					Thread thread = new Thread(delegate()
					{
						try
						{
							plugin.Process(source, target, parameters, args, p);
						}
						catch (ThreadAbortException)
						{
							Thread.ResetAbort();
						}
						catch (Exception ex)
						{
							failure = ex;
						}
					});
					thread.IsBackground = true;
					partThreads.Add(thread);
				}
				if (inline)
					partThreads.Clear();
				else
					foreach (Thread thread in partThreads)
						thread.Start();
			}

			if (inline)
			{
				plugin.Process(source, target, parameters, args, parts[0]);
			}
			else
			{
				foreach (Thread thread in partThreads.ToArray())
				{
					while (!thread.Join(100))
						OnProgress(parts, totalPixels);
				}
			}
			lock (partThreads)
				partThreads.Clear();
			if (failure != null)
				throw failure;
			if (!aborted)
				OnProgress(parts, totalPixels);
		}

		private static void Release(Surface source, Surface target)
		{
			if (target != null)
				target.ReleaseSurface();
			if (source != null)
				source.Dispose();
		}

		private void OnProgress(PartDetails[] parts, long totalPixels)
		{
			long done = 0;
			foreach (PartDetails part in parts)
				done += part.CompletedPixels;
			if (Progress != null)
				Progress(this, new FilterProgressEventArgs(done, totalPixels));
		}

		private void OnEvent(EventHandler handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// One part of the processing: for each bound, the rows from PartTop to PartBottom (exclusive).
		/// </summary>
		private sealed class PartDetails : IProcessedPartDetails
		{
			private int id;
			private long completedPixels;
			private int[] partTop;
			private int[] partBottom;

			public PartDetails(int id, Rectangle[] bounds, int parts)
			{
				this.id = id;
				partTop = new int[bounds.Length];
				partBottom = new int[bounds.Length];
				for (int i = 0; i < bounds.Length; i++)
				{
					partTop[i] = bounds[i].Top + (int)((long)bounds[i].Height * id / parts);
					partBottom[i] = bounds[i].Top + (int)((long)bounds[i].Height * (id + 1) / parts);
				}
			}

			public int ID { get { return id; } }

			public long CompletedPixels
			{
				get { return completedPixels; }
				set { completedPixels = value; }
			}

			public int[] PartTop { get { return partTop; } }

			public int[] PartBottom { get { return partBottom; } }
		}
	}
}
