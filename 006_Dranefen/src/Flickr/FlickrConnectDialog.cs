/*
 * Shows a small message form that cannot be closed or resized by the user. Once it is displayed,
 * it reads the connector's Caller property, then closes itself. The result is OK if the read
 * succeeds, or Cancel with the exception kept in LoginError.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.FlickrServices;
using ZalbeTia;
using Dranefen.General;

namespace Flickr
{
/// <summary>
/// Provides Form for Connecting to Flickr.
/// </summary>
  internal sealed class FlickrConnectDialog : SkinnedForm
  {
   private FlickrConnector _Connector;
   public Exception LoginError;
   private System.ComponentModel.IContainer components;
   private System.Windows.Forms.Label lblMessage;

    public FlickrConnectDialog()
      : this(Dranefen.Flickr.FlickrPanel.Configuration.DefaultConnector)
    {
    }

    public FlickrConnectDialog(FlickrConnector connector)
    {
      this.InitializeComponent();
      this._Connector = connector;
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // Processes pending window messages so the form and label paint before the read below blocks
      // the UI thread.
      Application.DoEvents();
      try
      {
        object caller = this._Connector.Caller;
        this.DialogResult = DialogResult.OK;
      }
      catch (Exception ex)
      {
        // Callers should check LoginError after a Cancel result; it stays null on success.
        this.LoginError = ex;
        this.DialogResult = DialogResult.Cancel;
      }
      finally
      {
        this.Close();
      }
    }

    protected override void Dispose(bool e)
    {
      if (e)
      {
        if (this.components != null)
          this.components.Dispose();
      }
      base.Dispose(e);
    }

    private void InitializeComponent()
    {
      this.lblMessage = new System.Windows.Forms.Label();
      this.ContainerPanel.SuspendLayout();
      this.SuspendLayout();
      this.ContainerPanel.Controls.Add((Control) this.lblMessage);
      this.ContainerPanel.Size = new Size(290, 38);
      this.lblMessage.Dock = DockStyle.Fill;
      this.lblMessage.Location = new Point(0, 0);
      this.lblMessage.Name = string.Empty;
      this.lblMessage.Size = new Size(290, 38);
      this.lblMessage.TabIndex = 0;
      this.lblMessage.Text = TextCodec.DecodeBase64Unicode("QwBvAG4AbgBlAGMAdABpAG4AZwAgAHQAbwAgAEYAbABpAGMAawByAC4AIABQAGwAZQBhAHMAZQAgAHcAYQBpAHQALgAuAC4A");
      this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
      this.CanClose = false;
      this.CanSize = false;
      this.ClientSize = new Size(300, 70);
      this.Font = new Font(TextCodec.DecodeBase64Unicode("VABhAGgAbwBtAGEA"), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 177);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = string.Empty;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = TextCodec.DecodeBase64Unicode("QwBvAG4AbgBlAGMAdABpAG4AZwAgAHQAbwAgAEYAbABpAGMAawByAA==");
      this.ContainerPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
