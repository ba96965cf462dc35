/*
 * Delegate signatures shared across several namespaces: parameterless and object-array
 * invocations, queued thread work and its error handler, and static events that pass only their
 * event data.
 */
using System;
using Dranefen.General.Threading;

namespace Dranefen.General
{
	public delegate void InvokeHandler();
	public delegate T InvokeHandler<T>();
	public delegate void ParameterizedInvokeHandler(object[] args);
	public delegate T ParameterizedInvokeHandler<T>(object[] args);
	/// <summary>
	/// There is no sender argument, so handlers of static events get only the event data.
	/// </summary>
	public delegate void StaticEventHandler(EventArgs e);
}

namespace Dranefen.General.Threading
{
	public delegate void QueuedThreadStart(QueuedThreadState state);
	public delegate void QueuedThreadExceptionHandler(object sender, QueuedThreadExceptionEventArgs e);
}

namespace Dranefen.Thumbnails
{
	public delegate void StaticProcessCountEventHandler(ProcessCountEventArgs e);
	public delegate void StaticThumbnailDataEventHandler(ThumbnailDataEventArgs e);
}

namespace Dranefen.Cultures
{
	public delegate void CultureChangedEventHandler(EventArgs e);
}
