/*
 * Pairs a clicked graphic image with its mouse event, and turns the tree view's style preferences
 * into scaled fonts, sizes and drawing positions. MatchStyles multiplies design sizes by
 * ScaleFactor and reads Host, the font families, GuidesPen and the skin's plus glyph, so those
 * must be set before it runs. Dispose releases the pens, font families, title format and the fonts
 * MatchStyles built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dranefen.Skin;


namespace ZalbeTia
{
	public class ImageMouseEventArgs
	{
		private GraphicImage graphicImage;
		private System.Windows.Forms.MouseEventArgs mouseArgs;

		public ImageMouseEventArgs(GraphicImage image, System.Windows.Forms.MouseEventArgs mouseEventArgs)
		{
			graphicImage = image;
			mouseArgs = mouseEventArgs;
		}

        public GraphicImage Image
        {
            get
            {
                return graphicImage;
            }
        }

        public MouseEventArgs MouseEventArgs
        {
            get
            {
                return mouseArgs;
            }
        }
	}

    public sealed partial class ImageFoldersTreeView : System.Windows.Forms.Control
    {
        public partial class StylePreferencesStructure : IDisposable
        {
			public void MatchStyles()
			{
                _ScaledTitleHeight = Scaled(TitleHeight);
                // The body gets what the folder row has left after the title; with FolderHeight
                // 60, TitleHeight 20 and scale 1.5, the title is 30 and the body 30.
                _ScaledBodyHeight = Host.FolderHeight - _ScaledTitleHeight;
				System.Drawing.FontStyle fontStyle;

                fontStyle = System.Drawing.FontStyle.Bold;

                // Sizes are floored at 1 before rounding, so a small scale still gives a positive
                // font size.
                _TitleFont = new System.Drawing.Font(TitleFontFamily, (float)Math.Round(ScaledAtLeastOne(TitleFontSize)), fontStyle);
                _BodyFont = new System.Drawing.Font(BodyFontFamily, (float)Math.Round(ScaledAtLeastOne(BodyFontSize)));
                _GuidesWidth = Scaled(Skin.Skin_ImagesFolderTreeView_Guides_Plus.Width);
                _GuidesHeight = Host.FolderHeight + Scaled(Host.VerticalSpacing);
                // Centers the pen line within the plus glyph: width 9 and pen width 1 give (9 - 1)
                // * 0.5 = 4 at scale 1.
                _GuidesHorizontalCenter = (int)ScaledAtLeastOne((Skin.Skin_ImagesFolderTreeView_Guides_Plus.Width - GuidesPen.Width) * 0.5f);
                _GuidesVerticalCenter = (int)ScaledAtLeastOne((Skin.Skin_ImagesFolderTreeView_Guides_Plus.Height - GuidesPen.Width) * 0.5f);
                // Text starts past the guides column plus a square as wide as the folder row is
                // tall.
                _TitleLocation = new Point(_GuidesWidth + Host.FolderHeight, Scaled(3));
                _BodyLocation = new Point(_GuidesWidth + Host.FolderHeight, Scaled(45));
                _TitleFormat.Alignment = System.Drawing.StringAlignment.Near;
                _TitleFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                _TitleFormat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            }

            private int Scaled(int e)
            {
                // The cast truncates: 3 at scale 1.5 is 4.5 and becomes 4.
                return (int)(e * ScaleFactor);
            }

            private float ScaledAtLeastOne(float e)
            {
                float scaled = e * ScaleFactor;

                if (scaled < 1f)
                {
                    return 1f;
                }
                else
                {
                    return scaled;
                }
            }


			public void Dispose()
			{
				// Each resource is disposed only when set, so this works even if MatchStyles never
				// ran.
				_Host = null;

                if (GuidesPen != null)
                    GuidesPen.Dispose();
                if (FocusPen != null)
                    FocusPen.Dispose();
                if (TitleFontFamily != null)
                    TitleFontFamily.Dispose();
                if (BodyFontFamily != null)
                    BodyFontFamily.Dispose();
                if (_TitleFormat != null)
                    _TitleFormat.Dispose();
                if (_TitleFont != null)
                    _TitleFont.Dispose();
                if (_BodyFont != null)
                    _BodyFont.Dispose();
			}
        }

        private interface IEditableSelection
        {
            void Clear();
            void Add(ImagesFolderNode nodeWithoutChildren);
            void Remove(ImagesFolderNode nodeWithoutChildren);
        }
    }
}
