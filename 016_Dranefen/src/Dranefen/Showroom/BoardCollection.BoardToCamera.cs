using System;

using SlimDX;

using Bindings;
using Items;

namespace Dranefen.Showroom {
    public sealed partial class BoardCollection {
        /// <summary>
        /// BoardToCamera focus: keys the focused board from its current placement to a place right
        /// in front of the camera, facing it, at the distance where a board fills the view (the
        /// same distance the camera keeps in CameraToBoard mode).
        /// </summary>
        private void MoveFocusedBoardToCamera(ref ItemSelector startSelector, ref ItemSelector endSelector) {
            Board board = FocusedBoard;
            Camera camera = GetSceneContext().Cameras.CurrentCamera;

            Vector3 direction = camera.Target - camera.Position;
            Single length = (Single)Math.Sqrt(direction.X * direction.X + direction.Y * direction.Y + direction.Z * direction.Z);
            if (length == 0f) {
                direction = new Vector3(0f, 0f, -1f);
            } else {
                direction = (1f / length) * direction;
            }

            Single veryNearZ = 5f + HorizontalSpacing;
            Single distance = veryNearZ / (Single)Math.Tan(camera.Fov * 0.5f);
            if (Showroom.Height > Showroom.Width) {
                distance *= ((Single)Showroom.Height / Showroom.Width);
            }

            Vector3 position = camera.Position + distance * direction;
            // Yaw only: the board's front (+Z) is turned back towards the camera.
            Vector3 rotation = new Vector3((Single)Math.Atan2(-direction.X, -direction.Z), 0f, 0f);
            Vector3 scale = new Vector3(1f, 1f, 1f);

            if (m_FreechedAniamtion) {
                board.Position = position;
                board.Rotation = rotation;
                board.Scale = scale;
                board.Alpha = 255;
                board.SetWorldMatrix();
                return;
            }

            Keyframe endKey = new Keyframe(board, new Keyframe.Placement2(position, rotation, scale, 255));
            startSelector.items.AddKey(new Keyframe(board,
                new Keyframe.Placement2(board.Position, board.Rotation, board.Scale, board.Alpha), endKey));
            endSelector.items.AddKey(endKey);
        }
    }
}
