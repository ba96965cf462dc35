/*
 * Carries a single float progress value for an event, fixed at construction and not range-checked.
 */
namespace Dranefen.Showroom
{
    using System;

    public sealed class ProgressEventArgs
    {
        private float progress;

        public ProgressEventArgs(float progress)
        {
            this.progress = progress;
        }

        public float Progress
        {
            get { return this.progress; }
        }
    }
}
