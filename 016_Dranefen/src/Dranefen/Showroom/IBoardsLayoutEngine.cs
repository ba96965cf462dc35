/*
 * Declares what a board layout engine supplies: whether its boards can be laid out, a parameter
 * refresh, per-index position, rotation, scale and alpha, values for a newly added board, and the
 * camera's position, target and up vector, with an adjustable camera offset.
 */
namespace Dranefen.Showroom {
    using System.Windows.Forms;
    using SlimDX;
    using SlimDX.Direct3D9;

    public interface IBoardsLayoutEngine {
        SlimDX.Vector3 CameraOffset {
            get;
            set;
        }

        bool Circular {
            get;
        }

        bool CanLayout {
            get;
        }

        BoardCollection Boards {
            get;
        }

        void UpdateEngineParams();
        void BeforeCurrentBoard();
        void AfterCurrentBoard();
        SlimDX.Vector3 GetBoardPosition(int index);
        SlimDX.Vector3 GetBoardRotation(int index);
        SlimDX.Vector3 GetBoardScale(int index);
        short GetBoardAlpha(int index);
        int GetIndex(int index);
        SlimDX.Vector3 GetNewBoardPosition();
        SlimDX.Vector3 GetNewBoardRotation();
        SlimDX.Vector3 GetNewBoardScale();
        short GetNewBoardAlpha();
        SlimDX.Vector3 GetCameraPosition();
        SlimDX.Vector3 GetCameraTarget();
        SlimDX.Vector3 GetCameraUp();
    }
}
