/*
 * Edits the two integer settings of the sharpen filter through two track bars and hands them to
 * the host. Each bar's ValueChanged handler raises the shared setting-changed notification.
 * Parameters reads both positions into a new SharpenParameters on each access. SaveState and
 * LoadState round-trip the values as strings under the keys "strangeLevel" and "effectFactor",
 * with "1" as the default.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Dranefen.PluginsInterface;
using Dranefen.PluginsInterface.Filtering;
using ZalbeTia;

namespace Dranefen.Plugins.Filtering
{
	/// <summary>
	/// Settings editor control for <see cref="SharpenFilter"/> filter.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public sealed class SharpenSettings : FilterSettingsEditor
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Ranges from 1 to 5 and starts at 1; its value is the first SharpenParameters argument.
		/// </summary>
		private ZalbeTia.HorizontalTrackBar levelTrackBar;
		/// <summary>
		/// Ranges from 1 to 15 and starts at 1; its value is the second SharpenParameters argument.
		/// </summary>
		private ZalbeTia.HorizontalTrackBar factorTrackBar;
		private System.Windows.Forms.Label levelLabel;
		private System.Windows.Forms.Label factorLabel;

		/// <summary>
		/// Initializes a new instance of the <see cref="SharpenSettings"/> class.
		/// </summary>
		public SharpenSettings( )
		{
			// Must run first, since it creates the track bars that every other member reads.
			InitializeComponent( );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose( );
				}
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent( )
		{
			this.levelTrackBar = new ZalbeTia.HorizontalTrackBar( );
			this.factorTrackBar = new ZalbeTia.HorizontalTrackBar( );
			this.levelLabel = new System.Windows.Forms.Label( );
			this.factorLabel = new System.Windows.Forms.Label( );
			this.SuspendLayout( );
			// 
			// levelTrackBar
			// 
			this.levelTrackBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.levelTrackBar.BaseColor = System.Drawing.Color.Empty;
			this.levelTrackBar.CustomValues = new string[0];
			this.levelTrackBar.Font = new System.Drawing.Font( Strings.Get( "VABhAGgAbwBtAGEA" ), 7.25F );
			this.levelTrackBar.ForeColor = System.Drawing.Color.FromArgb( 64, 64, 64 );
			this.levelTrackBar.ImageList = null;
			this.levelTrackBar.LineRulerThickness = 1;
			this.levelTrackBar.Location = new System.Drawing.Point( 4, 20 );
			this.levelTrackBar.Maximum = 5;
			this.levelTrackBar.Minimum = 1;
			this.levelTrackBar.Name = Strings.Get( "aAB0AGIAUwBoAGEAcgBwAG4AZQBzAHMATABlAHYAZQBsAA==" );
			this.levelTrackBar.Pushed = false;
			this.levelTrackBar.RulersColor = System.Drawing.Color.FromArgb( 30, 30, 30 );
			this.levelTrackBar.ShadowEnabled = ZalbeTia.ExpandedBoolean.True;
			this.levelTrackBar.Size = new System.Drawing.Size( 292, 35 );
			this.levelTrackBar.TabIndex = 2;
			this.levelTrackBar.Text = Strings.Get( "MQA=" );
			this.levelTrackBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.levelTrackBar.Value = 1;
			this.levelTrackBar.ValuesFormat = Strings.Get( "ewAwAH0A" );
			this.levelTrackBar.ValueChanged += new ZalbeTia.TrackBarBase.ValueChangedHandler( this.levelTrackBar_ValueChanged );
			// 
			// factorTrackBar
			// 
			this.factorTrackBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.factorTrackBar.BaseColor = System.Drawing.Color.Empty;
			this.factorTrackBar.CustomValues = new string[0];
			this.factorTrackBar.Font = new System.Drawing.Font( "", 7.25F );
			this.factorTrackBar.ForeColor = System.Drawing.Color.FromArgb( 64, 64, 64 );
			this.factorTrackBar.ImageList = null;
			this.factorTrackBar.LineRulerThickness = 1;
			this.factorTrackBar.Location = new System.Drawing.Point( 4, 74 );
			this.factorTrackBar.Maximum = 15;
			this.factorTrackBar.Minimum = 1;
			this.factorTrackBar.Name = Strings.Get( "aAB0AGIAQQBsAHAAaABhAA==" );
			this.factorTrackBar.Pushed = false;
			this.factorTrackBar.RulersColor = System.Drawing.Color.FromArgb( 30, 30, 30 );
			this.factorTrackBar.ShadowEnabled = ZalbeTia.ExpandedBoolean.True;
			this.factorTrackBar.Size = new System.Drawing.Size( 292, 35 );
			this.factorTrackBar.TabIndex = 2;
			this.factorTrackBar.Text = Strings.Get( "MQA=" );
			this.factorTrackBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.factorTrackBar.Value = 1;
			this.factorTrackBar.ValuesFormat = Strings.Get( "ewAwAH0A" );
			this.factorTrackBar.ValueChanged += new ZalbeTia.TrackBarBase.ValueChangedHandler( this.factorTrackBar_ValueChanged );
			// 
			// levelLabel
			// 
			this.levelLabel.AutoSize = true;
			this.levelLabel.Location = new System.Drawing.Point( 4, 4 );
			this.levelLabel.Name = "";
			this.levelLabel.Size = new System.Drawing.Size( 43, 13 );
			this.levelLabel.TabIndex = 3;
			this.levelLabel.Text = Strings.Get( "UgBhAGQAaQB1AHMAOgA=" );
			// 
			// factorLabel
			// 
			this.factorLabel.AutoSize = true;
			this.factorLabel.Location = new System.Drawing.Point( 4, 58 );
			this.factorLabel.Name = "";
			this.factorLabel.Size = new System.Drawing.Size( 46, 13 );
			this.factorLabel.TabIndex = 3;
			this.factorLabel.Text = Strings.Get( "QQBtAG8AdQBuAHQAOgA=" );
			// 
			// SharpenSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.factorLabel );
			this.Controls.Add( this.levelLabel );
			this.Controls.Add( this.factorTrackBar );
			this.Controls.Add( this.levelTrackBar );
			this.Name = Strings.Get( "UwBoAGEAcgBwAGUAbgBTAGUAdAB0AGkAbgBnAHMA" );
			this.Size = new System.Drawing.Size( 300, 115 );
			this.ResumeLayout( false );
			this.PerformLayout( );
		}

		#region Editor Interface

		/// <summary>
		/// Indicates if the settings can be reset to default.
		/// </summary>
		public override bool CanResetSettings
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Reset settings to default.
		/// </summary>
		public override void ResetSettings( )
		{
			// Both go back to 1, the minimum and designer default of each bar.
			this.levelTrackBar.Value = 1;
			this.factorTrackBar.Value = 1;
		}

		/// <summary>
		/// Gets filter's parameters.
		/// </summary>
		public override Dranefen.PluginsInterface.Filtering.FilterParameters Parameters
		{
			get
			{
				int strangeLevel = this.levelTrackBar.Value;
				int effectFactor = this.factorTrackBar.Value;

				// The values are read at this moment, so a later move of a bar needs a new get to
				// be seen.
				return new SharpenParameters( strangeLevel, effectFactor );
			}
		}

		// On value changed of controls
		private void levelTrackBar_ValueChanged( object sender, EventArgs e )
		{
			InitiateSettingChangedEvent( );
		}

		/// <summary>
		/// Load editor state from specified state.
		/// </summary>
		/// <param name="state">State to load settings from.</param>
		/// <remarks><para>The method allows to set editors settings from some saved state.</para></remarks>
		public override void LoadState( DialogState state )
		{
			// A missing key gives "1", but a stored string that is not an integer makes int.Parse
			// throw.
			this.levelTrackBar.Value = int.Parse( state.GetControlState( "strangeLevel", "1" ) );
			this.factorTrackBar.Value = int.Parse( state.GetControlState( "effectFactor", "1" ) );
		}

		/// <summary>
		/// Get editor's state.
		/// </summary>
		/// <returns>Returns editor's state.</returns>
		/// <remarks><para>The method allows to get editor's state, which can be used to restore full integrity
		/// if closed and opened again.</para></remarks>
		public override DialogState SaveState( )
		{
			DialogState state = new DialogState( );

			// These keys must match those read in LoadState, or loading falls back to 1.
			state.AddControlState( "strangeLevel", this.levelTrackBar.Value.ToString( ) );
			state.AddControlState( "effectFactor", this.factorTrackBar.Value.ToString( ) );

			return state;
		}
		#endregion
			
		// On value changed of controls
		private void factorTrackBar_ValueChanged( object sender, EventArgs e )
		{
			InitiateSettingChangedEvent( );
		}
	}
}
