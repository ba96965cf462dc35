using System;
using SlimDX;

namespace Dranefen.Showroom
{
    public sealed partial class ColosseumLayoutEngine : IBoardsLayoutEngine
    {
        /// <summary>
        /// Aims the camera at the middle of the rows (SideOffset, the height of camera and target)
        /// and sets it back far enough (TargetZ) to frame the widest, last row and the height of all
        /// rows. Works on its own copy of the row walk, so it can run in the middle of a layout.
        /// </summary>
        void UpdateCamera()
        {
            if (boards == null || boards.Count == 0)
                return;
            int heading = InitialBoardCount;
            int line = 0;
            float currentHeading = 0;
            for (int i = 1; i < boards.Count; i++)
            {
                if (++line >= heading)
                {
                    line = 0;
                    currentHeading += HeightSpacingInterval;
                    heading++;
                }
            }
            float radius = (float)((boards.BoardWidth + boards.HorizontalSpacing) / (2 * Math.Tan(Math.PI / (2 * heading))));
            float top = currentHeading * (boards.BoardHeight + boards.VerticalSpacing);
            SideOffset = top / 2;

            Camera camera = boards.GetSceneContext().Cameras.CurrentCamera;
            double tanHalfFov = Math.Tan(camera.Fov / 2);
            UpOffset = (float)((top + boards.BoardHeight) / 2 / tanHalfFov);
            Distance = camera.AspectRatio == 0 ? 0 : (float)((radius + boards.BoardWidth / 2) / (tanHalfFov * camera.AspectRatio));
            TargetZ = Math.Max(UpOffset, Distance);
        }
    }
}
