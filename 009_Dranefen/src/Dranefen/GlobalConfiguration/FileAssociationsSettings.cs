/*
 * Loads file-association, icon-size and on/off view settings from the Windows registry into this
 * control, and writes them back when asked. LoadSettings runs three fetch steps that set the list
 * check states, the track bar value and the check box, and disables a group box when the registry
 * key it reads is missing. The event handlers only set the settingChanged flag. SaveSettings
 * writes nothing unless that flag is set and the control is enabled, and it skips any disabled
 * group. After the icon setting is written, the shell is told that associations changed.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.ComponentModel;
using System.Drawing;
using Interop;
using Dranefen.GlobalConfiguration.Properties;
using ZalbeTia;
using Dranefen.General;

namespace Dranefen.GlobalConfiguration
{
	/// <summary>
	/// 파일 연결 설정을 관리합니다.
	/// </summary>
	public sealed partial class FileAssociationsSettings : UserControl
	{
		/// <summary>
		/// Dirty flag: cleared by LoadSettings, set by every change handler, and required by
		/// SaveSettings before anything is written.
		/// </summary>
		private bool settingChanged = false;
		private IContainer components = null;
		private ZalbeTia.GroupBox fileTypesGroupBox;
		private ZalbeTia.GroupBox iconSizeGroupBox;
		private ZalbeTia.GroupBox explorerGroupBox;
		private ZalbeTia.CheckBox useDefaultExplorerCheckBox;
		private ZalbeTia.Button applyButton;
		private ZalbeTia.Button selectAllButton;
		private ZalbeTia.PictureBox iconPreviewPictureBox;
		private ZalbeTia.HorizontalTrackBar iconSizeTrackBar;
		private System.Windows.Forms.Panel buttonsPanel;
		private ListView lvwFileAssociations;

		/// <summary>
		/// FileAssociationsSettings의 생성자입니다.
		/// </summary>
		public FileAssociationsSettings()
		{
			// Controls must exist before LoadSettings, because every fetch step reads from or
			// writes to them.
			InitializeComponent();
			this.LoadSettings();
		}

		/// <summary>
		/// 설정을 읽어 들입니다.
		/// </summary>
		public void LoadSettings()
		{
			// Reset first, so a reload discards pending edits and a later save writes only changes
			// made after this point.
			this.settingChanged = false;

			try
			{
				this.FetchFileAssociationCheckState();
				this.FetchIconSize();
				this.FetchThumbnailView();
			}
			catch (System.Exception ex)
			{
				// Any failure in the three fetch steps lands here, and steps that already ran keep
				// the values they set on the controls.
				MsgBox.Show(
					StringCollection.msgInvalidSettingValue(ex.Message),
					StringCollection.labelConfigurationError,
					MessageBoxButtons.OK, MessageBoxIcon.Error, this
				);

				// Disabling the whole control also blocks SaveSettings, which checks this.Enabled,
				// so settings that failed to load are never written back.
				this.Enabled = false;
			}
		}

		private void FetchThumbnailView()
		{
            RegistryKey regKey = Registry.ClassesRoot
                .OpenSubKey(StringHelpers.DecodeBase64Unicode("KgBcAHMAaABlAGwAbABlAHgAXABDAG8AbgB0AGUAeAB0AE0AZQBuAHUASABhAG4AZABsAGUAcgBzAFwAVAB3AGkAbgBzAC4AVgBpAHMAaQBvAG4AcwA="));

            // The check box state comes only from whether this ClassesRoot key exists; its values
            // are not read.
            this.useDefaultExplorerCheckBox.Checked = (regKey != null);

            if (regKey == null)
            {
                // A disabled explorer group makes SaveSettings skip SaveThumbnailView.
                this.explorerGroupBox.Enabled = false;
            }
            else
            {
                regKey.Close();
            }
		}

		private void FetchIconSize()
		{
            RegistryKey regKey = Registry.LocalMachine
                .OpenSubKey(StringCollection.IconSizeRegistryKey);

            string regValue = null;
			int iconSize = 0;

            // With no key, the icon group is disabled, so SaveSettings neither writes the icon
            // path nor sends the shell notification.
            if (regKey == null)
            {
                this.iconSizeGroupBox.Enabled = false;
                return;
            }

            regValue = regKey.GetValue(string.Empty) as String;

            if (regValue != null)
            {
                try
                {
                    // The size is the last character of the file name without its extension. For
                    // example, "DranefenIcon3.dll", as written by SaveDefaultIcon, gives
                    // "DranefenIcon3", then "3", then 3.
                    string fileName = System.IO.Path.GetFileNameWithoutExtension(regValue);
                    // A non-digit last character leaves iconSize at 0. An empty file name makes
                    // Substring throw, which the catch below absorbs.
                    int.TryParse(fileName.Substring(fileName.Length - 1, 1), out iconSize);
                }
                catch
                {
                    regValue = null; // 유효하지 않는 값이면 기본값을 사용합니다.
                }
            }

			// Zero means no usable value was found, so the track bar falls back to its first
			// position.
			if (iconSize == 0)
			{
				this.iconSizeTrackBar.Value = 1;
			}
			else
			{
				this.iconSizeTrackBar.Value = iconSize;
			}

			regKey.Close();
		}

		/// <summary>
		/// 파일 연결 설정의 체크 상태를 폼에 표시합니다.
		/// </summary>
		private void FetchFileAssociationCheckState()
		{
            // index advances in step with the foreach, so Items[index] is always the same item as
            // item.
            int index = 0;
			foreach (ListViewItem item in this.lvwFileAssociations.Items)
			{
				this.lvwFileAssociations.Items[index].Checked = 
                    this.GetFileAssociationIsChecked(item.Text);
                index++;
			}
        }

		/// <summary>
		/// 레지스트리의 파일 연결 정보를 읽어서 폼에 체크 상태를 표시합니다.
		/// </summary>
		private bool GetFileAssociationIsChecked(string ext)
		{
			// Stays false when the key is missing or its default value is anything other than the
			// program's ProgID.
			bool isExists = false;
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(string.Format(
                StringHelpers.DecodeBase64Unicode("UwBvAGYAdAB3AGEAcgBlAFwAQwBsAGEAcwBzAGUAcwBcAC4AewAwAH0A"), ext));

            if (regKey != null)
            {
                // The string comparison is also false when the default value is absent or not a
                // string.
                isExists =
                    regKey.GetValue(string.Empty) as String == TextCollection.FileProgID;

                regKey.Close();
            }
            else
            {
                // A missing key for any one extension also disables the icon-size group, which
                // stops SaveSettings from writing the icon path.
                this.iconSizeGroupBox.Enabled = false;
            }
			return isExists;
		}

		/// <summary>
		/// 파일 연결 관련 설정을 저장합니다.
		/// </summary>
		public void SaveSettings()
		{
			if (this.Enabled && this.settingChanged)
			{
				try
				{
					// Each extension is written to both ClassesRoot and LocalMachine, using the
					// same checked state for both.
					if (this.fileTypesGroupBox.Enabled)
					{
						foreach (ListViewItem item in this.lvwFileAssociations.Items)
						{
							this.SaveFileAssociation(
                                RegistryHive.ClassesRoot, item.Text, item.Checked);
							this.SaveFileAssociation(
                                RegistryHive.LocalMachine, item.Text, item.Checked);
						}
					}

					if (this.explorerGroupBox.Enabled)
					{
						this.SaveThumbnailView();
					}

					if (this.iconSizeGroupBox.Enabled)
					{
						this.SaveDefaultIcon();

						// SHCNE_ASSOCCHANGED with no items tells the shell that associations
						// changed, so it can refresh icons. It is sent only in the icon branch.
						SHChangeNotify(HChangeNotifyEventID.SHCNE_ASSOCCHANGED, HChangeNotifyFlags.SHCNF_IDLIST,
							IntPtr.Zero, IntPtr.Zero);
					}
				}
				catch (System.Security.SecurityException)
				{
					// Registry access denial gets its own message. Writes done before the
					// exception stay in the registry.
					MsgBox.Show(
						StringCollection.msgCanNotAccessRegistry,
						StringCollection.labelMessage,
						MessageBoxButtons.OK, MessageBoxIcon.Error, this
					);
				}
                catch (System.Exception ex)
                {
                    MsgBox.Show(
                        StringCollection.msgUnknownError(ex.Message),
                        StringCollection.labelMessage,
                        MessageBoxButtons.OK, MessageBoxIcon.Error, this
                    );
                }
			}
		}

		private void SaveDefaultIcon()
		{
            RegistryKey regKey;
			string regValue;

			// CreateSubKey opens the key or creates it. The same icon path goes to this
			// LocalMachine key and to the ClassesRoot key below.
			regKey = Registry.LocalMachine.CreateSubKey(
                StringHelpers.DecodeBase64Unicode("UwBvAGYAdAB3AGEAcgBlAFwAQwBsAGEAcwBzAGUAcwBcAFQAdwBpAG4AcwAuAFYAaQBzAGkAbwBuAHMAXABEAGUAZgBhAHUAbAB0AEkAYwBvAG4A"));

            if (regKey != null)
            {
                // For track bar value 2, this writes ApplicationLocation combined with
                // "DranefenIcon2", plus ".dll". FetchIconSize parses that trailing digit back.
                regKey.SetValue(string.Empty, System.IO.Path.Combine(
                    MainApplication.ApplicationLocation, "DranefenIcon" +
                    this.iconSizeTrackBar.Value) + ".dll");

                regKey.Close();
            }

			regKey = Registry.ClassesRoot.CreateSubKey(
                StringHelpers.DecodeBase64Unicode("VAB3AGkAbgBzAC4AVgBpAHMAaQBvAG4AcwBcAEQAZQBmAGEAdQBsAHQASQBjAG8AbgA="));
            if(regKey != null)
            {
                regKey.SetValue(string.Empty, System.IO.Path.Combine(
                    MainApplication.ApplicationLocation, "DranefenIcon" +
                    this.iconSizeTrackBar.Value) + ".dll");

                regKey.Close();
            }
		}

		private void SaveThumbnailView()
		{
			// Checked means both keys are created and given default string values. Unchecked means
			// both keys are removed.
			if (this.useDefaultExplorerCheckBox.Checked)
			{
				RegistryKey regkey = Registry.ClassesRoot.CreateSubKey(
					StringCollection.ThumbnailViewRegistryKey);
				regkey.SetValue(string.Empty, StringCollection.
                        ThumbnailViewCommandValue, RegistryValueKind.String);
				regkey.Close();

				regkey = Registry.ClassesRoot.CreateSubKey(
					StringCollection.ThumbnailViewCommandRegistryKey);
				regkey.SetValue(string.Empty, StringHelpers.DecodeBase64Unicode(
                        "ewBhAGEAYQBjAGMAYgBhADQALQAxAGIAZAA2AC0ANABkADQAZgAtADkAMwA4ADMALQAxAGIAZgA1ADMAZgA5ADkAMwA2ADUAMwB9AA=="),
                        RegistryValueKind.String);
				regkey.Close();
			}
			else
			{
				// Each key is opened and closed before it is deleted, so DeleteSubKey only runs
				// when the key exists. DeleteSubKey throws on a missing key.
				RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(
					StringHelpers.DecodeBase64Unicode("KgBcAHMAaABlAGwAbABlAHgAXABDAG8AbgB0AGUAeAB0AE0AZQBuAHUASABhAG4AZABsAGUAcgBzAFwAVAB3AGkAbgBzAC4AVgBpAHMAaQBvAG4AcwA="));

				if (regkey != null)
				{
					regkey.Close();

					Registry.ClassesRoot.DeleteSubKey(
						StringHelpers.DecodeBase64Unicode("KgBcAHMAaABlAGwAbABlAHgAXABDAG8AbgB0AGUAeAB0AE0AZQBuAHUASABhAG4AZABsAGUAcgBzAFwAVAB3AGkAbgBzAC4AVgBpAHMAaQBvAG4AcwA="));
				}

				regkey = Registry.ClassesRoot.OpenSubKey(
					StringCollection.ThumbnailViewCommandRegistryKey);

				if (regkey != null)
				{
					regkey.Close();

					Registry.ClassesRoot.DeleteSubKey(
						StringCollection.ThumbnailViewCommandRegistryKey);
				}
			}
		}

		private void SaveFileAssociation(RegistryHive hive, string key, bool value)
		{
			RegistryKey regKey = null;

			if (hive == RegistryHive.ClassesRoot)
			{
				// Both branches format the extension into a fixed pattern, and each branch uses a
				// different hive.
				regKey = Registry.ClassesRoot.CreateSubKey(
					string.Format(StringHelpers.
                        DecodeBase64Unicode("LgB7ADAAfQA="), key));
			}
			else
			{
				regKey = Registry.LocalMachine.CreateSubKey(
					string.Format(StringHelpers.
						DecodeBase64Unicode("UwBvAGYAdAB3AGEAcgBlAFwAQwBsAGEAcwBzAGUAcwBcAC4AewAwAH0A"), key));
			}

			if (regKey != null)
			{
				if (value)
				{
                    // A missing default value is treated as empty, so an empty string is what gets
                    // backed up.
                    string strValue = regKey.GetValue(string.Empty) as string;
					if (strValue == null)
						strValue = string.Empty;

                    // When the default already equals the ProgID, nothing is written. This keeps
                    // the earlier backup from being overwritten by the ProgID on repeated saves.
                    if (strValue != TextCollection.FileProgID)
					{
						// The previous default is kept in a separate named value before the ProgID
						// replaces it.
						regKey.SetValue(
							StringHelpers.DecodeBase64Unicode("VAB3AGkAbgBzAC4AVgBpAHMAaQBvAG4AcwAuAE8AbABkAA=="),
							strValue, RegistryValueKind.String
						);

						regKey.SetValue(
							string.Empty, TextCollection.FileProgID, 
                            RegistryValueKind.String
						);
					}
				}
				else
				{
					string defValue = regKey.GetValue(string.Empty) as string;

					// Only keys that this code claimed are restored. An association set by another
					// program is left alone.
					if (defValue == TextCollection.FileProgID)
					{
						// A missing backup restores an empty default value.
						string backupValue = regKey.GetValue(
                            StringCollection.FileAssociationOpenWith) as String;

						if (backupValue == null)
							backupValue = string.Empty;

						regKey.SetValue(string.Empty,
							backupValue, RegistryValueKind.String);

						regKey.DeleteValue(StringCollection.FileAssociationOpenWith);
					}
				}

				regKey.Close();
			}
		}

		private void selectAllButton_Click(object sender, EventArgs e)
		{
            for (int index = 0; index < this.lvwFileAssociations.Items.Count; index++)
			{
				this.lvwFileAssociations.Items[index].Checked = true;
			}

			// Marks the state dirty even when every item was already checked.
			this.settingChanged = true;
		}

		private void unselectAllButton_Click(object sender, EventArgs e)
		{
            for (int index = 0; index < this.lvwFileAssociations.Items.Count; index++)
			{
				this.lvwFileAssociations.Items[index].Checked = false;
			}

			this.settingChanged = true;
		}

		private void iconSizeTrackBar_ValueChanged(object sender, EventArgs e)
		{
			// Only values 1 to 4 change the preview image. Any other value keeps the current image
			// but still marks the state dirty.
			switch (this.iconSizeTrackBar.Value)
			{
				case 1:
					this.iconPreviewPictureBox.Image = Resources.QuinaryIcon(); break;
				case 2:
					this.iconPreviewPictureBox.Image = Resources.SenaryIcon(); break;
				case 3:
					this.iconPreviewPictureBox.Image = Resources.SeptenaryIcon(); break;
				case 4:
					this.iconPreviewPictureBox.Image = Resources.OctonaryIcon(); break;
			}

			this.settingChanged = true;
		}

		private void applyButton_Click(object sender, EventArgs e)
		{
			this.SaveSettings();
		}

		/// <summary>
		/// Shared handler for controls whose change only needs to mark the settings dirty.
		/// </summary>
		private void Changed(object sender, EventArgs e)
		{
			this.settingChanged = true;
		}

		private void lvwFileAssociations_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			this.settingChanged = true;
		}

		/// <summary>
		/// Disposes resources used by this control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

        #region WinAPI Method


        /// <summary>
        /// Shell notification import used by SaveSettings after the icon path is written; both item
        /// pointers are passed as zero.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHChangeNotify")]
        private static extern void SHChangeNotify(
            HChangeNotifyEventID wEventId,
            HChangeNotifyFlags uFlags,
            IntPtr dwItem1, 
            IntPtr dwItem2);

        #endregion
    }
}
