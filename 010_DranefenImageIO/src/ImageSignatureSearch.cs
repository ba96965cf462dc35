using System;
using Dranefen.PluginsInterface;


namespace Dranefen.ImageIO
{
	namespace ImageSearch
	{
		//  ++++++++++++++++++++++++++   Specialized classes to handle Sort interface   +++++++++++++++++++++++++
		
		/// <summary>
		/// Désignes an AscendingSortCellByHue comparisor class
		/// </summary>
		public class AscendingSortCellByHue : System.Collections.IComparer
		{
			/// <summary> Compare two cells objects  </summary>
			public  int Compare( object x, object y )
			{
                Cell thisCell	= (Cell) x;
                Cell nextCell	= (Cell) y;
                
			    // Hue is shifted up 8 bits and saturation added, so cells sort by hue first and
			    // saturation breaks ties. Saturation is 0..255, so it never spills into the hue
			    // part; for example, hue 10 with saturation 200 gives 2760, which is still below
			    // hue 11 with saturation 0 at 2816.
			    int thisLongHue			= ( thisCell.Dominators.HSB.Hue << 8 )		+ thisCell.Dominators.HSB.Saturation;
			    int nextLongHue			= ( nextCell.Dominators.HSB.Hue << 8 )		+ nextCell.Dominators.HSB.Saturation;

				if ( thisLongHue < nextLongHue ) 
				    return -1;
                else if ( thisLongHue > nextLongHue ) 
					return 1;
				else return 0;
			}
		}

		/// <summary>
		/// Designes an AscendingSortCellByHueCount comparisor class
		/// </summary>
		public class AscendingSortCellByHueCount : System.Collections.IComparer
		{
			/// <summary> Compare two cells objects  </summary>
			public  int Compare( object x, object y )
			{
				Cell thisCell	= (Cell)x;
				Cell nextCell	= (Cell)y;
				  
				if ( thisCell.DominatingHueCount < nextCell.DominatingHueCount )
					return -1;
				else if ( thisCell.DominatingHueCount > nextCell.DominatingHueCount )
					return 1;
				else return 0;
			}
		}

		/// <summary>
		/// Désignes an AscendingSortCellByIntensity comparisor class
		/// </summary>
		public class AscendingSortCellByIntensity : System.Collections.IComparer
		{
			/// <summary> Compare two cells objects  </summary>
			public  int Compare( object x, object y )
			{
				Cell thisCell	= (Cell)x;
				Cell nextCell	= (Cell)y;
				  
				if ( thisCell.Dominators.RGB.Intensity < nextCell.Dominators.RGB.Intensity )
					return -1;
				else if ( thisCell.Dominators.RGB.Intensity > nextCell.Dominators.RGB.Intensity )
					return 1;
				else return 0;
			}
		}

		/// <summary>
		/// Designes an DescendingSortCellByHue comparisor class
		/// </summary>
		public class DescendingSortCellByHue : System.Collections.IComparer
		{
			/// <summary> Compare two cells objects  </summary>
			public  int Compare( object x, object y )
			{
				Cell thisCell	= (Cell)x;
				Cell nextCell	= (Cell)y;
				  
				if ( thisCell.Dominators.HSB.Hue > nextCell.Dominators.HSB.Hue )
					return -1;
				else if ( thisCell.Dominators.HSB.Hue < nextCell.Dominators.HSB.Hue )
					return 1;
				else return 0;
			}
		}
		/// <summary>
		/// Desiignes an DescendingSortCellByHueCount comparisor class
		/// </summary>
		public class DescendingSortCellByHueCount : System.Collections.IComparer
		{
			/// <summary> Compare two cells objects  </summary>
			public  int Compare( object x, object y )
			{
				Cell thisCell	= (Cell)x;
				Cell nextCell	= (Cell)y;
				  
				if ( thisCell.DominatingHueCount > nextCell.DominatingHueCount )
					return -1;
				else if ( thisCell.DominatingHueCount < nextCell.DominatingHueCount )
					return 1;
				else return 0;
			}
		}
    
		//  ++++++++++++++++++++++++++   Cell object: a simple area in image   +++++++++++++++++++++++++

		/// <summary>
		/// This structure is represents the image area with dominant color.
		/// </summary>
		public struct Cell : IComparable 
		{
			/// <summary> width of cell, pixel  </summary>
			public  int Width;
			/// <summary> height of cell, pixel </summary>
			public  int Height;
			/// <summary> dominators colors, (domining color value in Hue, Hsb format  </summary> 
			public  ExtendedColor Dominators;
			/// <summary> Hue most dominated count </summary>
			public  int DominatingHueCount;
			/// <summary> Area hue indexer </summary>
			public  int AreaHueIndex;

			#region Sort interface implementation

			/// <summary>
			/// This compares on hue alone, so cells with the same hue count as equal whatever their
			/// saturation. CreateSignature sorts with AscendingSortCellByHue, not with this method.
			/// </summary>
			public int CompareTo( Object obj ) 
			{
				Cell		cellToCompare	= (Cell)obj;

				if ( this.Dominators.HSB.Hue < cellToCompare.Dominators.HSB.Hue )
					return -1;
				else if ( this.Dominators.HSB.Hue == cellToCompare.Dominators.HSB.Hue ) 
					return 0;
				else return 1;
			}

			#endregion
		}
		//  ++++++++++++++++++++++++++   Image signature class   +++++++++++++++++++++++++

		/// <summary>
		/// This class is used for image analysis and calculation of image signature. This signature is used for 
		/// image matching and searching. 
		/// </summary>
		public class Signature
		{
            private Dranefen.ImageIO.ImageSearch.Cell[]    m_cells             = null;
            private byte                    m_rows              = 32;
            private byte                    m_columns           = 32;
            private float                   m_checkingRatio     = 1.0f;
            /// <summary>
            /// These are upper bounds for hue bands, used by GetHueBoundaryIndex after the +50
            /// shift in CompareSignatures2 and CompareSignatures3. Hue 60 shifts to 110 and falls
            /// in band 1 (101..120).
            /// </summary>
            private static int[]             huesBoundaryArray   = { 100, 120, 220, 240, 340, 360 };
			#region Constructor(s)/Destructor

			/// <summary>
			/// The default signature constructor, clears all fileds
			/// </summary>
			public Signature() {}
            
			/// <summary>
			/// Creates a signature with default settings: Rows - 32, Columns - 32
			/// </summary>
			public Signature( string filename ) 
			{
				CreateSignature( filename );
			}

			/// <summary> 
			/// Creates a signature with default settings: Rows - 32, Columns - 32 
			/// </summary>
			/// <param name="bitmap"> The bitmap that is to be analysed </param>
			public Signature( System.Drawing.Bitmap bitmap )
			{
				CreateSignature( bitmap );		
			}

			#endregion
			#region Public methods

			/// <summary>
			/// Creates a signature from specified file. The signature rows and columns is determined by exsisting signature parameters
			/// </summary>
			/// <param name="filename">The full filename of the image for analyse.</param>
			public void CreateSignature( string filename )
			{
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap( filename ))
					CreateSignature(bitmap);
			}

			/// <summary>
			/// Creates a signature from specified bitmap. The signature rows and columns is determined by exsisting signature parameters
			/// </summary>
			/// <param name="bitmap">The bitmap for analyse.</param>
			public void CreateSignature( global::System.Drawing.Bitmap bitmap )
			{
				// Integer division leaves a remainder. The last column and the last row are
				// stretched further down to take in those leftover pixels. If the image is smaller
				// than the grid, the cell size here is 0.
				int cellWidth		= bitmap.Width / m_columns;
				int cellHeight		= bitmap.Height / m_rows;
			
				int x				= 0;
				int y				= 0;

				int rowCount		= 0;
				int columnCount		= 0;

				// Every image fills the same rows*columns slots, so signatures from images of
				// different sizes line up. Slots the loops never reach stay as default cells with
				// hue 0.
				m_cells = new Dranefen.ImageIO.ImageSearch.Cell[ m_rows * m_columns ];

				// The bitmap is locked as 32bpp ARGB, so GetAreaColor can read B, G, R at byte
				// offsets 0, 1 and 2 of each pixel.
				System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits( 
					new System.Drawing.Rectangle( 0, 0, bitmap.Width, bitmap.Height ),
					System.Drawing.Imaging.ImageLockMode.ReadWrite, 
					System.Drawing.Imaging.PixelFormat.Format32bppArgb );

				//  Create signature cells
				for ( int h = 0; h < bitmap.Height && rowCount < m_rows; h += cellHeight )
				{
					columnCount = 0;

					for ( int w = 0; w < bitmap.Width && columnCount < m_columns; w += cellWidth )
					{
						if ( ( w + cellWidth ) > bitmap.Width ) 
							x = bitmap.Width;
						else x = ( w + cellWidth );
						
						if ( ( h + cellHeight ) > bitmap.Height ) 
							y = bitmap.Height;
						else y = ( h + cellHeight );
							
						if ( columnCount == m_columns - 1 && x < bitmap.Width ) 
							x = bitmap.Width;

						if ( rowCount == m_rows - 1 && y < bitmap.Height ) 
							y = bitmap.Height;

						m_cells [ rowCount * m_columns + columnCount ] = GetAreaColor( bitmapData, new System.Drawing.Point( w, h ), new System.Drawing.Point( x, y ) );
						columnCount ++;
					}

					rowCount ++;
				}

				// sort signature by Hue
				System.Collections.IComparer	areaSortByHue = new Dranefen.ImageIO.ImageSearch.AscendingSortCellByHue(); 
				// The sort must happen after every cell is filled. The compare methods walk the
				// cells in ascending hue order, so the grid position of a cell is lost from here
				// on.
				System.Array.Sort( m_cells, areaSortByHue );

				// UnlockBits runs only if everything above succeeds. If an exception is thrown
				// earlier, the bitmap stays locked.
				bitmap.UnlockBits( bitmapData );
                bitmapData = null;
				bitmap = null;
			}
	
			#endregion
			#region Private methods

			/// <summary>
			///	The routine seeks a dominating color in the specified portion of the bitmap.
			/// </summary>
			private unsafe global::Dranefen.ImageIO.ImageSearch.Cell GetAreaColor( System.Drawing.Imaging.BitmapData bitmapData, System.Drawing.Point beginningAtPoint, System.Drawing.Point endingAtPoint )
			{
				// The R, G and B sums are kept per intensity level, so the dominant colour is the
				// average RGB of the pixels at the most common intensity.
				int[]	intensityRedStore		= new int[ 256 ];
				int[]	intensityGreenStore		= new int[ 256 ];
				int[]	intensityBlueStore		= new int[ 256 ];
				int[]	intencityMostDominatorStore		= new int[ 256 ];
				// This has 360 slots because H is indexed as a whole number of degrees. S and V
				// are scaled by 255 before indexing the 256-slot arrays.
				int[]	hueMostDominatorStore	= new int[ 360 ];
				int[]	saturationStore			= new int[ 256 ];
				int[]	brightnessStore			= new int[ 256 ];

				byte	R, G, B, intencity;
				float	H = 0, S = 0, V = 0;

				byte* pixelsScan = ( byte*)bitmapData.Scan0;

				float	pixelCheckingRatio		= m_checkingRatio;
				// The ratio sets the sampling stride. A value of 0.5 gives step 2, so every second
				// pixel in each direction is read. A ratio above 1 gives step 0, and then the
				// loops never advance.
				int		step					= ( int )( 1 / pixelCheckingRatio );

				for ( int x = beginningAtPoint.X; x < endingAtPoint.X; x += step )
				{
					for ( int y = beginningAtPoint.Y; y < endingAtPoint.Y; y += step )
					{
						// The byte offset is the row times the stride plus the column times the
						// bytes per pixel. With the 32bpp lock, that is 4 bytes per pixel.
						byte* pixels = pixelsScan + y * bitmapData.Stride + x * ( System.Drawing.Image.GetPixelFormatSize( bitmapData.PixelFormat ) / 8 );
						R = *( pixels + 2 );
						G = *( pixels + 1 );
						B = *( pixels );

						//  Convert RGB value to HSV
                        Dranefen.General.Imaging.RGBtoHSV( R, G, B, out H, out S, out V );

						//  Calculate color intensity
                        intencity = ( byte )Dranefen.General.Imaging.GetPixelIntensity( R, G, B );

						// сalculate through usage Gray-Scale tables
						intensityRedStore[ intencity ] += R;
						intensityGreenStore[ intencity ] += G;
						intensityBlueStore[ intencity ] += B;
						intencityMostDominatorStore[ intencity ]++;

						//  Calculate Hue, Saturation and Brightness
						hueMostDominatorStore	[ ( int )H ] ++;
						// The int casts truncate, so a saturation of 0.999 lands in slot 254.
						saturationStore			[ ( int )( S * 255 ) ] ++;
						brightnessStore			[ ( int )( V * 255 ) ] ++;
					}			
				}


				ImageSearch.Cell colorCell = new ImageSearch.Cell();

				colorCell.Width		= endingAtPoint.X - beginningAtPoint.X; 
				colorCell.Height	= endingAtPoint.Y - beginningAtPoint.Y;
				
				// calculate dominating color
				byte dominatingIntensity		= ( byte ) GetMaximumIndex( intencityMostDominatorStore, 0, 255 );

				colorCell.Dominators.RGB.Red		= ( byte )( ( float )intensityRedStore	[ dominatingIntensity ] / ( float )intencityMostDominatorStore[ dominatingIntensity ] );
				colorCell.Dominators.RGB.Green		= ( byte )( ( float )intensityGreenStore	[ dominatingIntensity ] / ( float )intencityMostDominatorStore[ dominatingIntensity ] );
				colorCell.Dominators.RGB.Blue		= ( byte )( ( float )intensityBlueStore	[ dominatingIntensity ] / ( float )intencityMostDominatorStore[ dominatingIntensity ] );
				colorCell.Dominators.RGB.Intensity	= dominatingIntensity;

				// calculate dominated hue

				colorCell.Dominators.HSB.Hue				= ( short )( GetMaximumIndex( hueMostDominatorStore, 0, 359 ) );
				// This is the raw pixel count in the winning hue slot. CompareSignatures1 divides
				// it by cell area to get a coverage ratio.
				colorCell.DominatingHueCount				=  hueMostDominatorStore[ colorCell.Dominators.HSB.Hue ];
				colorCell.Dominators.HSB.Saturation			= ( byte )( GetMaximumIndex( saturationStore, 0, 255 ) );
				colorCell.Dominators.HSB.Brightness			= ( byte )( GetMaximumIndex( brightnessStore, 0, 255 ) );

                
				return colorCell;
			}

			/// <summary>
			/// Finds a maximum value in specified array and returns its index
			/// </summary>
			private int GetMaximumIndex( int[] array, int low, int high ) 
			{
				int		maxValue	= array[low];
				int		maxIndex	= low;

				for ( int i = low + 1; i <= high; i ++ ) 
				{
					if ( array[i] > maxValue ) 
					{
						maxIndex	= i;
						maxValue	= array[i];
					}
				}

				return maxIndex;
			}

			#endregion
			#region Properties

			public	Dranefen.ImageIO.ImageSearch.Cell	[]Cells
			{
				get{ return m_cells; }
				set{ m_cells = value; }
			}

			/// <summary>
			/// Signature analyzer rows property
			/// </summary>
			public byte SingnatureRows
			{
				get { return m_rows; }
				set { m_rows = value; }
			}

			/// <summary>
			/// Signature analyzer columns count
			/// </summary>
			public byte SingnatureColumns
			{
				get { return m_columns; }
				set { m_columns = value; }
			}

			public float PixelCheckingRatio
			{
				get { return this.m_checkingRatio; }
				set { this.m_checkingRatio = value; }
			}

			#endregion
			#region Static compare methods

			static public float CompareSignatures1(Dranefen.ImageIO.ImageSearch.Signature signatureX, Dranefen.ImageIO.ImageSearch.Signature signatureY, Dranefen.ImageIO.ImageSearch.SignatureSettings settings )
			{
				// This overwrites the caller's threshold with 0.1, so any value passed in settings
				// is replaced.
				settings.MinimumColorThreshold	= 0.1f;

				int		i			= 0;
				int		j			= 0;
				int		saturationDifference	= 0;
				int		result		= 0;
				int		total		= 0;
			
				int		thisHue		= 0;
				int		nextHue		= 0;
			
				int		thisHueIndex= 0;
				int		nextHueIndex= 0;

				int		hueDistance	= 0;
			
				int		thisSaturationSum	= 0;
				int		nextSaturationSum	= 0;
			
				int		thisHueCounter = 0;
				int		nextHueCounter = 0;
			
				int		thisArea;
				int		nextArea;

				float	avgSaturation1 = 0, avgSaturation2 = 0;

				bool	groupMatchX	= false;
				bool	groupMatchY	= false;

				// Both sorted cell arrays are walked in step, like a merge. Each pass finds the
				// next run of equal hue on each side that covers enough of its area.
				while ( i < signatureX.Cells.GetLength ( 0 ) - 1 || j < signatureY.Cells.GetLength ( 0 ) - 1 ) 
				{
					groupMatchX = groupMatchY = false;
				
					while( i < signatureX.Cells.GetLength ( 0 ) - 1 && ( ! groupMatchX ) ) 
					{
						thisHueCounter	= 0;
						thisArea		= 0;
						thisSaturationSum	= 0;

						thisHue			= signatureX.Cells[i].Dominators.HSB.Hue;
						thisHueIndex	= i;
					
						while ( signatureX.Cells[i].Dominators.HSB.Hue == thisHue && ( i < signatureX.Cells.GetLength ( 0 ) - 1 ) ) 
						{
							thisArea		+= ( signatureX.Cells[i].Width * signatureX.Cells[i].Height );
							thisHueCounter	+= signatureX.Cells[i].DominatingHueCount;
							thisSaturationSum	+= signatureX.Cells[i].Dominators.HSB.Saturation;

							i++;
						} 
					
						// avgSaturation1 is the average saturation over the run. The divisor is one
						// more than the run length.
						avgSaturation1	= (float) thisSaturationSum/(i - thisHueIndex + 1);						
					
						// A run counts only if its hue pixels divided by its area exceed the
						// threshold. For example, 300 pixels over 1000 pixels of area gives 0.3.
						if ((float) thisHueCounter/(float) thisArea > settings.MinimumColorThreshold ) 
						{
							total += i - thisHueIndex;
							groupMatchX = true;
						} 
					}

					while ( j < signatureY.Cells.GetLength ( 0 )  - 1 && ( ! groupMatchY ))
					{
						nextHueCounter	= 0;
						nextArea		= 0;
						nextSaturationSum	= 0;

						nextHue			= signatureY.Cells[j].Dominators.HSB.Hue;
						nextHueIndex	= j;

						while ( signatureY.Cells[j].Dominators.HSB.Hue == nextHue && ( j < signatureY.Cells.Length - 1 ) )
						{
							nextArea		+= signatureY.Cells[j].Width * signatureY.Cells[j].Height;
							nextHueCounter	+= signatureY.Cells[j].DominatingHueCount;
						
							nextSaturationSum	+= signatureY.Cells[j].Dominators.HSB.Saturation;

							j ++;
						}

						avgSaturation2 = (float ) nextSaturationSum/(j - nextHueIndex + 1);
					
						if ( ((float) nextHueCounter/(float) nextArea ) > settings.MinimumColorThreshold ) 
						{
							total += j -nextHueIndex;
							groupMatchY = true;
						} 
					}				

					if ( groupMatchX && groupMatchY ) 
					{
						hueDistance	= System.Math.Abs ( thisHue - nextHue );
						float averageSaturationDifference	= System.Math.Abs ( avgSaturation1 - avgSaturation2 );
						saturationDifference = ( int ) ( averageSaturationDifference );
						// Hue distance is measured around the circle, so hues 350 and 10 are 20
						// apart. The average saturations must also differ by less than 128.
						if ( System.Math.Min( hueDistance, 360 - hueDistance ) < settings.HueRange && saturationDifference < 128) 
						{
							result += ( i - thisHueIndex ) + ( j - nextHueIndex );
						}
					} 
				}

				// This is the share of qualifying cells whose runs matched. If nothing qualifies,
				// total is 0 and the result is NaN.
				return ( ( float ) result/( float )total );

			}

			static public float CompareSignatures2(Dranefen.ImageIO.ImageSearch.Signature signatureX, Dranefen.ImageIO.ImageSearch.Signature signatureY, Dranefen.ImageIO.ImageSearch.SignatureSettings settings )
			{
				float	similarity	= 0;

				short	h1, h2;
				int		k1, k2;
				int		i	= 0;
				int		stop= signatureX.SingnatureColumns * signatureX.SingnatureRows;
				int		j	= 0;

				while ( i < stop && j < stop )
				{
					// Adding 50 modulo 360 rotates hue before banding, so hues just below 360 wrap
					// into the lowest band.
					h1 = ( short ) (( signatureX.Cells[i].Dominators.HSB.Hue + 50) % 360 );
					h2 = ( short ) (( signatureY.Cells[j].Dominators.HSB.Hue + 50) % 360 );

					k1 = GetHueBoundaryIndex( h1 );
					k2 = GetHueBoundaryIndex( h2 );

					if ( k1 == k2 ) 
					{
						// A match in the same band adds 255 minus the saturation difference. A
						// full match adds 255, and the sum is divided by 255 per cell at the end.
						similarity += ( 255 - System.Math.Abs( signatureX.Cells[i].Dominators.HSB.Saturation - signatureY.Cells[j].Dominators.HSB.Saturation ));
                        
						i++;
						j++;
					}
					else 
					{
						// When the bands differ, the side with the smaller (hue << 8) + saturation
						// key moves forward, as in a sorted merge. The key takes the unshifted hue,
						// the one the cells are sorted by.
						if ( ( signatureX.Cells[i].Dominators.HSB.Hue << 8 ) + signatureX.Cells[i].Dominators.HSB.Saturation < ( signatureY.Cells[j].Dominators.HSB.Hue << 8 ) + signatureY.Cells[j].Dominators.HSB.Saturation ) 
						{
							i ++;
						}
						else 
						{
							j ++;
						}
					}
				}

				// The grid size comes from the first signature's rows and columns, not from the
				// array length, so it assumes both signatures were built with the same grid.
				similarity = similarity / (255 * signatureX.SingnatureColumns * signatureX.SingnatureRows);
                
				return ( similarity );
			}            
            
			static public float CompareSignatures3(Dranefen.ImageIO.ImageSearch.Signature signatureX, Dranefen.ImageIO.ImageSearch.Signature signatureY, Dranefen.ImageIO.ImageSearch.SignatureSettings settings )
			{
				float	similarity	= 0;

				short	h1, h2;
				int		k1, k2;
				int		i	= 0;
				int		sat1, sat2;
				int		stop= signatureX.SingnatureColumns * signatureX.SingnatureRows;
				int		j	= 0;

				while ( i < stop && j < stop )
				{
					h1 = ( short ) (( signatureX.Cells[i].Dominators.HSB.Hue + 50) % 360 );
					h2 = ( short ) (( signatureY.Cells[j].Dominators.HSB.Hue + 50) % 360 );

					k1 = GetHueBoundaryIndex( h1 );
					k2 = GetHueBoundaryIndex( h2 );

					if ( k1 == k2 ) 
					{
						sat1 = signatureX.Cells[i].Dominators.HSB.Saturation;
						sat2 = signatureY.Cells[j].Dominators.HSB.Saturation;

						similarity += ( 255 - System.Math.Abs( sat1 - sat2 ));

						i ++;
						j ++;
					}
					else 
					{
						if ((signatureX.Cells[i].Dominators.HSB.Hue << 8 ) + signatureX.Cells[i].Dominators.HSB.Saturation < ( signatureY.Cells[j].Dominators.HSB.Hue << 8 ) + signatureY.Cells[j].Dominators.HSB.Saturation ) 
						{
							i ++;
						} 
						else 
						{
							j ++;
						}
					}
				}
                
				similarity = similarity / ( 255 * signatureX.SingnatureColumns * signatureX.SingnatureRows );
				return ( similarity );
			}
            
			static public float CompareSignatures(Dranefen.ImageIO.ImageSearch.Signature signatureX, Dranefen.ImageIO.ImageSearch.Signature signatureY, Dranefen.ImageIO.ImageSearch.SignatureSettings settings )
			{
				// These hold a 360-bin count of cell hues for each signature. Order and saturation
				// play no part here.
				long	[]hueIndexX = new long[360];
				long	[]hueIndexY = new long[360];

				int		cellCount	= ( signatureX.SingnatureColumns * signatureX.SingnatureRows);

				for ( int i = 0; i < signatureX.Cells.Length; i ++ ) hueIndexX[signatureX.Cells[i].Dominators.HSB.Hue] ++;
				for ( int i = 0; i < signatureY.Cells.Length; i ++ ) hueIndexY[signatureY.Cells[i].Dominators.HSB.Hue] ++;
                
				float	[]histX	= new float[360];
				float	[]histY	= new float[360];

				double	x = 0;
				int		count = 0;

				for ( int i = 0; i < 360; i++ ) 
				{
					histX[i] = ( float )hueIndexX[i]/ ( float )cellCount;
					histY[i] = ( float )hueIndexY[i]/ ( float )cellCount;
                
					// Only bins in use in either image are counted, so an exact match scores 1.
					if ( histX[i] == 0 && histY[i] == 0 ) 
						x += 0;
					else { x += ( System.Math.Min( histX[i],  histY[i] ) / System.Math.Max( histX[i], histY[i] )); count++; }
				}

				return( float )(x/count);
			}            
			/// <summary>
			/// This returns -1 for hues above 360. The shifted hue in the callers is always below
			/// 360, so they always get a band.
			/// </summary>
			private static int GetHueBoundaryIndex(short n) 
			{
				for (int i = 0; i < huesBoundaryArray.Length; i++) 
				{
					if (n <= huesBoundaryArray[i]) return i;
				}
				return -1;
			}

			#endregion
		}

		//  ++++++++++++++++++++++++++   Signature settings class   +++++++++++++++++++++++++
        
		/// <summary>
		/// The signature check settings.
		/// </summary>
		public class SignatureSettings
		{
			private	byte	m_hueRange				= 30;
			private	float	m_minimumColorThreshold = 0.01f;
			private	float	m_matchThreshold			= 0.8f;

			public SignatureSettings() {}
			public SignatureSettings( byte hueRange, float minimumColorThreshold, float matchThreshold ) 
			{
				m_hueRange					= hueRange;
				m_minimumColorThreshold		= minimumColorThreshold;
				m_matchThreshold				= matchThreshold;
			}

			public byte HueRange 
			{
				get { return m_hueRange; }
				set { m_hueRange = value; }
			}

			public float MinimumColorThreshold 
			{
				get { return this.m_minimumColorThreshold; }
				set { this.m_minimumColorThreshold = value; }
			}

			public float MatchThreshold 
			{
				get { return this.m_matchThreshold; }
				set { this.m_matchThreshold = value; }
			}
		}
	}
}
namespace Dranefen.ImageIO
{
	namespace ImageSearch
	{
		public struct RGBIValue
		{
			/// <summary> Color red byte value </summary>
			public byte				Red;
			/// <summary> Color green byte value </summary>
			public byte				Green;
			/// <summary> Color blue byte value </summary>
			public byte				Blue;
			/// <summary> Color intencity value </summary>
			public byte				Intensity;
		}


		/// <summary>
		/// Summary description for HSBValue.
		/// </summary>
		public struct HSBValue
		{
			/// <summary> Color hue value </summary>
			public short		Hue;
			/// <summary> Color hue saturation byte value </summary>
			public byte			Saturation;
			/// <summary> Color brightness byte value </summary>
			public byte			Brightness;
		}


		/// <summary>
		/// The structure that describes an extended colors:  RGB and HSB.
		/// </summary>
		public struct ExtendedColor
		{
			/// <summary> RGB colors value </summary>
			public RGBIValue	RGB;
			/// <summary>  HSB colors value </summary>
			public HSBValue		HSB;
		}
	}
}
