using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using PhotoNotes;
using Dranefen.General;
using ZalbeTia;

namespace Selection
{
/// <summary>
/// Provides a canvas to display pictures for selecting notes on it.
/// </summary>
  internal sealed class SelectablePictureBox : AdvancedPictureBox
  {
    private ControlsList _Canvas;
    private bool _ShowSelectionBoxes;
    private PhotoNoteControl _SelectedRectangle;
    private PhotoNoteControl _MouseOverRectangle;
    private EventHandler _SelectedItemChanged;
    private Color _HoverColor = Color.Yellow;
    private Color _SelectedColor = Color.Orange;
    private Color _BorderColor = Color.White;
    private Color _ShadowColor = Color.FromArgb(100, Color.Black);

    public SelectablePictureBox()
    {
      this.ResetSelectionOnSameLocation = false;
      base.DrawSelection = false;
    }

    /// <summary>
    /// Gets or sets the selected note.
    /// </summary>
    [Browsable(false)]
    public PhotoNoteControl SelectedItem
    {
      get
      {
        return this._SelectedRectangle;
      }
      set
      {
        if ((object) this._SelectedRectangle == (object) value)
          return;
        this._SelectedRectangle = value;
        this.OnSelectedItemChanged(EventArgs.Empty);
      }
    }

    /// <summary>
    /// Gets or sets the list holding the note controls.
    /// </summary>
    [Browsable(false)]
    public ControlsList ControlList
    {
      get
      {
        return this._Canvas;
      }
      set
      {
        this._Canvas = value;
      }
    }

    /// <value>
    ///   <c>true</c> to use selectionbox visualization; otherwise, <c>false</c> to use the default box.
    /// </value>
    /// <summary>
    /// Gets or sets a value indicating whether to show the selection boxes.
    /// </summary>
    [DefaultValue(false)]
    public new bool DrawSelection
    {
      get
      {
        return this._ShowSelectionBoxes;
      }
      set
      {
        this._ShowSelectionBoxes = value;
        this.Invalidate();
      }
    }

    /// <summary>
    /// Gets or sets the color of the box under the mouse.
    /// </summary>
    [DefaultValue(typeof (Color), "Yellow")]
    public Color HoverColor
    {
      get
      {
        return this._HoverColor;
      }
      set
      {
        this._HoverColor = value;
      }
    }

    /// <summary>
    /// Gets or sets the color of the selected box.
    /// </summary>
    [DefaultValue(typeof (Color), "Orange")]
    public Color SelectedColor
    {
      get
      {
        return this._SelectedColor;
      }
      set
      {
        this._SelectedColor = value;
      }
    }

    /// <summary>
    /// Gets or sets the color of the normal selection box.
    /// </summary>
    [DefaultValue(typeof (Color), "White")]
    public Color BorderColor
    {
      get
      {
        return this._BorderColor;
      }
      set
      {
        this._BorderColor = value;
      }
    }

    /// <summary>
    /// Gets or sets the color of the shadow of the boxes and captions.
    /// </summary>
    [DefaultValue(typeof (Color), "100, 0, 0, 0")]
    public Color ShadowColor
    {
      get
      {
        return this._ShadowColor;
      }
      set
      {
        this._ShadowColor = value;
      }
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Control.Paint event.
    /// </summary>
    /// <param name="e">A System.Windows.Forms.PaintEventArgs that contains the event data</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      if (!this._ShowSelectionBoxes || this._Canvas == null)
        return;
      foreach (Control control in this._Canvas.Controls)
      {
        if (control is PhotoNoteControl)
        {
          PhotoNoteControl note = control as PhotoNoteControl;
          Rectangle imageRectangle;
          if (this.IsSelecting && note == this._SelectedRectangle)
          {
            RectangleF bounds = this.IsSelectionMoving ? base.LastSelection.GetBounds() : base.LastSelection.GetBounds();
            imageRectangle = new Rectangle((int) bounds.X, (int) bounds.Y, (int) bounds.Width, (int) bounds.Height);
          }
          else
            imageRectangle = new Rectangle(note.GetNoteLocation(), note.GetNoteSize());
          Rectangle screenRectangle = base.ImageToScreen(imageRectangle);
          if (note == this._SelectedRectangle && this.IsSelectionMoving)
            screenRectangle.Offset(this.SelectionOffset);
          if (!(screenRectangle.Size == Size.Empty))
          {
            screenRectangle.Offset(1, 1);
            e.Graphics.DrawRectangle(new Pen(this._ShadowColor, 2f), screenRectangle);
            screenRectangle.Offset(-1, -1);
            Color color = this._BorderColor;
            if (note == this._MouseOverRectangle || note == this._SelectedRectangle)
              color = note == this._SelectedRectangle ? this._SelectedColor : this._HoverColor;
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(50, color == this._BorderColor ? Color.Black : color)), screenRectangle);
            e.Graphics.DrawRectangle(new Pen(color, 2f), screenRectangle);
            screenRectangle.Offset(3, 2);
            string s = string.Format(TextCodec.DecodeBase64Unicode("ewAxAH0A"), note.GetAuthorName(), note.GetNoteText());
            e.Graphics.DrawString(s, this.Font, new SolidBrush(this._ShadowColor), screenRectangle);
            screenRectangle.Offset(-1, -1);
            e.Graphics.DrawString(s, this.Font, new SolidBrush(Color.White), screenRectangle);
          }
        }
      }
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Control.MouseMove event.
    /// </summary>
    /// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      if (!this._ShowSelectionBoxes || this._Canvas == null)
        return;
      bool overNote = false;
      foreach (Control control in this._Canvas.Controls)
      {
        if (control is PhotoNoteControl)
        {
          PhotoNoteControl note = control as PhotoNoteControl;
          Point location = note.GetNoteLocation();
          Size size = note.GetNoteSize();
          if (Geometry.IsPointInRectangle(e.Location, this.ImageToScreen(new Rectangle(location, size))))
          {
            if (note != this._MouseOverRectangle)
            {
              this._MouseOverRectangle = note;
              this.Invalidate();
            }
            overNote = true;
            break;
          }
        }
      }
      if (overNote || this._MouseOverRectangle == null)
        return;
      this._MouseOverRectangle = null;
      this.Invalidate();
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Control.MouseDown event.
    /// </summary>
    /// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (this._ShowSelectionBoxes && this._Canvas != null)
      {
        foreach (Control control in this._Canvas.Controls)
        {
          if (control is PhotoNoteControl)
          {
            PhotoNoteControl note = control as PhotoNoteControl;
            Point location = note.GetNoteLocation();
            Size size = note.GetNoteSize();
            if (Geometry.IsPointInRectangle(e.Location, this.ImageToScreen(new Rectangle(location, size))))
            {
              this.SelectedItem = note;
              this.Invalidate();
              break;
            }
          }
        }
      }
      base.OnMouseDown(e);
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Control.MouseUp event.
    /// </summary>
    /// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      this.Invalidate();
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Control.MouseLeave event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave(e);
      this._MouseOverRectangle = null;
      this.Invalidate();
    }

    public event EventHandler SelectedItemChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        this._SelectedItemChanged = (EventHandler) Delegate.Combine(this._SelectedItemChanged, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        this._SelectedItemChanged = (EventHandler) Delegate.Remove(this._SelectedItemChanged, value);
      }
    }

    private void OnSelectedItemChanged(EventArgs e)
    {
      if (this._SelectedItemChanged == null)
        return;
      this._SelectedItemChanged(this, e);
    }
  }
}
