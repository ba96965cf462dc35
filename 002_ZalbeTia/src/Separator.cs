using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalbeTia
{
    public sealed class Separator : Control
    {
        #region Declarations

        // Angle of the gradient that the control is to be painted with
        private float _Angle = 0f;

        // The colors that the gradient will consist of
        private Color _NearColor = Color.White;
        private Color _FarColor = Color.Black;

        #endregion Declarations

        #region Constructor

        public Separator()
        {
            // Setup styles for a long border - remove white flickering while painting
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The angle (in degrees) that the gradient will be painted at
        /// </summary>
        public float Angle
        {
            get { return _Angle; }
            set
            {
                _Angle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The color of which the gradient will be closest to
        /// </summary>
        public Color NearColor
        {
            get { return _NearColor; }
            set
            {
                _NearColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The color of which the gradient will be farest away from
        /// </summary>
        public Color FarColor
        {
            get { return _FarColor; }
            set
            {
                _FarColor = value;
                Invalidate();
            }
        }

        #endregion Properties

        #region OnPaint

        // Paint the gradient
        protected override void OnPaint(PaintEventArgs e)
        {
            // Use a linear gradient brush with the above declared attributes to create the gradient
            var b = new LinearGradientBrush(ClientRectangle, _NearColor, _FarColor, _Angle);
            e.Graphics.FillRectangle(b, ClientRectangle);
        }

        #endregion OnPaint
    }
}
