using System;
using System.Drawing;

namespace Dranefen.PluginsInterface.Filtering
{
    /// <summary>
    /// The processing methods' event arguments.  Filter plugins are passed objects of this type.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Although ProcessArguments is immutable, <see cref="Dranefen.PluginsInterface.Filtering.Surface"/> objects are not and
    /// in fact keep track of their own bounding boxes.
    /// </para>
    /// </remarks>
    public sealed class ProcessArguments
    {
        /// <summary>
        /// The number of threads running at the moment the arguments were issued
        /// </summary>
        private int runningThreads;

        /// <summary>
        /// The bounding box of the bounding rectangles
        /// </summary>
        private Rectangle boundingBox;

        /// <summary>
        /// The bounding rectangles
        /// </summary>
        private Rectangle[] bounds;


        /// <summary>
        /// Initializes a new instance of the ProcessArguments class.
        /// </summary>
        public ProcessArguments(Rectangle[] bounds, int runningThreads)
        {
            this.bounds = bounds;
            this.boundingBox = GetBoundingBox(bounds);
            this.runningThreads = runningThreads;
        }


        /// <summary>
        /// Gets the processing boundaries
        /// </summary>
        /// <value>An array of <see cref="System.Drawing.Rectangle" />, representing processing boundaries</value>
        public Rectangle[] Bounds
        {
            get
            {
                return this.bounds;
            }
        }

        /// <summary>
        /// Gets the bounding box of the bounds in this processing arguments
        /// </summary>
        /// <value>A <see cref="System.Drawing.Rectangle" />, which is bounding box of the bounds.</value>
        public Rectangle BoundingBox
        {
            get
            {
                return this.boundingBox;
            }
        }

        /// <summary>
        /// Gets the running threads count
        /// </summary>
        /// <value>The number of threads, which were in the processing at the time this arguments has been issued.</value>
        public int RunningThreads
        {
            get
            {
                return this.runningThreads;
            }
        }

        /// <summary>
        /// Gets the bounding box for the specified rectangles.
        /// </summary>
        /// <param name="bounds">Bounds, which describe areas.</param>
        /// <returns>The bounding box for the specified rectangles.</returns>
        private Rectangle GetBoundingBox(Rectangle[] bounds)
        {
            if (bounds == null || bounds.Length == 0)
            {
                return Rectangle.Empty;
            }
            else if (bounds.Length == 1)
            {
                return bounds[0];
            }

            int top = bounds[0].Top, left = bounds[0].Left,
                right = bounds[0].Right, bottom = bounds[0].Bottom;

            for (int i = 1; i < bounds.Length; i++)
            {
                if (bounds[i].Top < top)
                {
                    top = bounds[i].Top;
                }
                if (bounds[i].Left < left)
                {
                    left = bounds[i].Left;
                }
                if (bounds[i].Bottom > bottom)
                {
                    bottom = bounds[i].Bottom;
                }
                if (bounds[i].Right > right)
                {
                    right = bounds[i].Right;
                }
            }

            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// Determines whether the point is in region of interest.
        /// </summary>
        /// <param name="x">Map coordinate.</param>
        /// <param name="y">Map coordinate.</param>
        /// <returns>Return <see langword="true" /> if the point is in processing area, otherwise <see langword="false" />.</returns>
        public bool IsPointInRegion(int x, int y)
        {
            bool inArea = false;

            for (int i = 0; i < this.bounds.Length && inArea == false; i++)
            {
                inArea = this.bounds[i].Contains(x, y);
            }

            return inArea;
        }
    }
}
