/*
 * Dialog for choosing a rotation and optional flips. The AngleSelector sets the stored angle each
 * time it changes. Apply combines that angle with the horizontal and vertical flip checkboxes into
 * a single RotateFlipType. Callers read the outcome through Angle() and RotateFlip(). Only Apply
 * recomputes rotateFlip, so Angle() can show a newer selection than RotateFlip() does.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeTia;
using System.Drawing;

namespace RotationDialogs
{
#pragma warning disable CA1812
    internal sealed partial class RotationDialog : SkinnedForm
#pragma warning restore CA1812
    {
        public RotationDialog()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        public int Angle()
        {
            return this.angle;
        }

        /// <summary>
        /// Until Apply runs, this returns the enum default of 0, which is RotateNoneFlipNone.
        /// </summary>
        public RotateFlipType RotateFlip()
        {
            return this.rotateFlip;
        }

        /// <summary>
        /// Only the stored angle is reset; rotateFlip keeps its last value until Apply is clicked
        /// again.
        /// </summary>
        private void OnResetAngle(object sender, EventArgs e)
        {
            this.angle = 0;
        }

        private void OnApplyClicked(object sender, EventArgs e)
        {
            // Only 0, 90, 180 and 270 are handled; any other angle leaves rotateFlip unchanged.
            // Horizontal maps to FlipX, vertical alone is written as Rotate180FlipX, and both
            // together equal a 180 rotation added to the angle.
            switch (this.angle)
            {
                case 0:
                    // At angle 0, checking both flips gives 0+180, which is Rotate180FlipNone.
                    if (this.flipHorizontalCheckBox.Checked)
                    {
                        if (this.flipVerticalCheckBox.Checked)
                        {
                            this.rotateFlip = RotateFlipType.Rotate180FlipNone;
                        }
                        else
                        {
                            this.rotateFlip = RotateFlipType.RotateNoneFlipX;
                        }
                    }
                    else
                    {
                        // A vertical flip alone is a horizontal flip plus a 180 turn, so at 0 it
                        // becomes Rotate180FlipX.
                        if (this.flipVerticalCheckBox.Checked)
                        {
                            this.rotateFlip = RotateFlipType.Rotate180FlipX;
                        }
                        else
                        {
                            this.rotateFlip = RotateFlipType.RotateNoneFlipNone;
                        }
                    }

                    break;
                // At 90, both flips give 90+180=270, and vertical alone gives Rotate270FlipX.
                case 90:
                    if (this.flipHorizontalCheckBox.Checked)
                    {
                        if (this.flipVerticalCheckBox.Checked)
                        {
                            this.rotateFlip = RotateFlipType.Rotate270FlipNone;
                        }
                        else
                        {
                            this.rotateFlip = RotateFlipType.Rotate90FlipX;
                        }
                    }
                    else
                    {
                        if (this.flipVerticalCheckBox.Checked)
                        {
                            this.rotateFlip = RotateFlipType.Rotate270FlipX;
                        }
                        else
                        {
                            this.rotateFlip = RotateFlipType.Rotate90FlipNone;
                        }
                    }

                    break;
                case 180:
                    // At 180, both flips add another 180, and 360 wraps back to
                    // RotateNoneFlipNone.
                    if (this.flipHorizontalCheckBox.Checked)
                    {
                        if (this.flipVerticalCheckBox.Checked)
                        {
                            this.rotateFlip = RotateFlipType.RotateNoneFlipNone;
                        }
                        else
                        {
                            this.rotateFlip = RotateFlipType.Rotate180FlipX;
                        }
                    }
                    else
                    {
                        // At 180, vertical alone gives 180+180 with FlipX, so it comes out as
                        // RotateNoneFlipX.
                        if (this.flipVerticalCheckBox.Checked)
                        {
                            this.rotateFlip = RotateFlipType.RotateNoneFlipX;
                        }
                        else
                        {
                            this.rotateFlip = RotateFlipType.Rotate180FlipNone;
                        }
                    }

                    break;
                // At 270, both flips give 450, which wraps to Rotate90FlipNone, and vertical alone
                // gives Rotate90FlipX.
                case 270:
                    if (this.flipHorizontalCheckBox.Checked)
                    {
                        if (this.flipVerticalCheckBox.Checked)
                        {
                            this.rotateFlip = RotateFlipType.Rotate90FlipNone;
                        }
                        else
                        {
                            this.rotateFlip = RotateFlipType.Rotate270FlipX;
                        }
                    }
                    else
                    {
                        if (this.flipVerticalCheckBox.Checked)
                        {
                            this.rotateFlip = RotateFlipType.Rotate90FlipX;
                        }
                        else
                        {
                            this.rotateFlip = RotateFlipType.Rotate270FlipNone;
                        }
                    }

                    break;
            }
        }

        private void OnAngleChanged(object sender, EventArgs e)
        {
            // The value is copied on every change, so Angle() reflects the selector as it stands
            // even if Apply is never clicked.
            this.angle = this.angleSelector.Angle;
        }

        private IContainer components;

        private ZalbeTia.Button applyButton;

        private ZalbeTia.Button cancelButton;

        private ZalbeTia.CheckBox flipHorizontalCheckBox;

        private ZalbeTia.CheckBox flipVerticalCheckBox;

        private System.Windows.Forms.Label angleLabel;

        private System.Windows.Forms.Label angleStepsLabel;

        private System.Windows.Forms.Label flipHorizontalLabel;

        private System.Windows.Forms.Label flipVerticalLabel;

        private AngleSelector angleSelector;

        /// <summary>
        /// Written only by OnApplyClicked.
        /// </summary>
        private RotateFlipType rotateFlip;

        private int angle;
    }
}
