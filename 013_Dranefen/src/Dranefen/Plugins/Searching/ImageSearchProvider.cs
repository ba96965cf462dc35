/*
 * Decides whether one examined image file meets the image criteria of a search, and supplies the
 * plugin's identity and settings dialog through the searching plugin base. AnalyzeFile checks
 * size, aspect ratio, orientation and file type in that order. Each result is folded into a
 * running answer that starts at MatchAll and is joined by AND when MatchAll is set and by OR when
 * it is not. The method returns as soon as the answer can no longer change. The three enums give
 * the values that the parameters and the format test use.
 */
using System;
using System.Drawing.Imaging;
using Dranefen.General;
using Dranefen.ImageIO;
using Dranefen.PluginsInterface.Searching;
using ImageParameters;
using ImageFormats;
using AspectOrientation;
namespace Dranefen.Plugins.Searching
{
    public class ImageSearchProvider : SearchingPluginBase
    {
        #region Provider information

        /// <summary>
        /// These values are decoded once, when the type is first used, and the properties below
        /// return them unchanged.
        /// </summary>
        private static readonly Guid guid = new Guid( TextUtils.DecodeBase64( "NAAzAGYAYgA5AGYANQA0AC0AMgBjADAAZQAtADQAMABkAGEALQBhADcANwA2AC0AMwA3ADUAOQA5ADIAZAA2ADUAZQAzADIA" ) );
        private static readonly String name = TextUtils.DecodeBase64( "SQBtAGEAZwBlACAAcAByAG8AcABlAHIAdABpAGUAcwA=" );
        private static readonly String author = TextUtils.DecodeBase64( "" );
        private static readonly String description = TextUtils.DecodeBase64( "UwBlAGEAcgBjAGgAIAB3AGkAdABoAGkAbgAgAGkAbQBhAGcAZQAgAGQAZQB0AGEAaQBsAHMALgA=" );
        private static readonly Version version = new Version( 1, 0, 0, 0 );
        private static readonly DateTime releaseDate = new DateTime( 2007, 10, 12 );
        private static readonly String webSite = TextUtils.DecodeBase64( "dwB3AHcALgB0AHcAaQBuAHMALQBzAG8AbAB1AHQAaQBvAG4AcwAuAGMAbwBtAA==" );

        #endregion

        public ImageSearchProvider()
            : base( new DefaultConfig.DefaultSearchConfiguration() )
        {
        }

        public override SearchCost Cost
        {
            get { return SearchCost.High; }
        }
        public override BaseSearchDialog CreateSearchDialog()
        {
            return new ImageSearchDialog();
        }

        /// <summary>
        /// Returns true when providerParams is not an ImageSearchParams, so non-image parameters
        /// never exclude a file. The ImageEditor is disposed on every return path.
        /// </summary>
        public override bool AnalyzeFile( ExaminedFile file, SearchParameters searchParams, ProviderParameters providerParams )
        {
            ImageSearchParams parms = providerParams as ImageSearchParams;
            bool res    = searchParams.MatchAll;

            using ( ImageEditor im = new ImageEditor( file.Image) )
            {
                if ( parms != null )
                {
                    // Width is checked before height, and height is only checked when width
                    // passes. A compare mode outside the three cases keeps the default MatchAll,
                    // which has no effect on the result in either mode.
                    if( parms.ImageSize() != null )
                    {
                        bool dimensionsMatch = searchParams.MatchAll;
                        switch( parms.ImageSize().WidthCompareMode() )
                        {
                            case CompareModes.Exactly: dimensionsMatch = im.Bitmap.Width == parms.ImageSize().Width(); break;
                            case CompareModes.AtLeast: dimensionsMatch = im.Bitmap.Width >= parms.ImageSize().Width(); break;
                            case CompareModes.AtMost: dimensionsMatch = im.Bitmap.Width <= parms.ImageSize().Width(); break;
                        }
                        if( dimensionsMatch )
                        {
                            switch( parms.ImageSize().HeightCompareMode() )
                            {
                                case CompareModes.Exactly: dimensionsMatch = im.Bitmap.Height == parms.ImageSize().Height(); break;
                                case CompareModes.AtLeast: dimensionsMatch = im.Bitmap.Height >= parms.ImageSize().Height(); break;
                                case CompareModes.AtMost: dimensionsMatch = im.Bitmap.Height <= parms.ImageSize().Height(); break;
                            }
                        }
                        res = searchParams.MatchAll ? (res && dimensionsMatch) : (res || dimensionsMatch);
                        // With MatchAll, a false here already decides false. Without it, res
                        // starts false, so the first true already decides true. Either way the
                        // later criteria can't change the answer.
                        if( res != searchParams.MatchAll )
                            return !searchParams.MatchAll;
                    }

                    if ( parms.AspectRatio() != null )
                    {
                        float ratioNow      = ( float )im.Bitmap.Width / im.Bitmap.Height;
                        float ratioNeeded   = parms.AspectRatio().Ratio();
                        // Both ratios are scaled by ten and truncated, which matches on the first
                        // decimal digit. For example, 1920x1080 gives 1.777, which becomes 17, and
                        // a needed ratio of 1.75 also becomes 17, so they match. 1.8 becomes 18,
                        // so it does not.
                        bool ratioSame      = ( ( int )( ratioNow * 10 ) == ( int )( ratioNeeded * 10 ) ); //we compare ints so that difference is not too strict
                        res                 = searchParams.MatchAll ? ( res && ratioSame ) : ( res || ratioSame );
                        if( res != searchParams.MatchAll)
                            return !searchParams.MatchAll;
                    }

                    if ( parms.Orientation() != null )
                    {
                        bool orientationMatches = searchParams.MatchAll;
                        float ratioNow      = (float)im.Bitmap.Width / im.Bitmap.Height;

                        // Any, or any other value, keeps the default MatchAll, which is neutral in
                        // both modes. A square image has a ratio of exactly 1, so it matches
                        // neither Landscape nor Portrait.
                        switch ( parms.Orientation().Orientation() )
                        {
                            case Orientation.Landscape: orientationMatches = (ratioNow > 1); break;
                            case Orientation.Portrait:  orientationMatches = (ratioNow < 1); break;
                        }

                        res = searchParams.MatchAll ? ( res && orientationMatches ) : ( res || orientationMatches );
                        if( res != searchParams.MatchAll )
                            return !searchParams.MatchAll;
                    }

                    if ( parms.ImageTypes() != null )
                    {
                        bool formatMatches = searchParams.MatchAll;
                        // The codec comes from the bitmap's own format first and from the file
                        // name only if that finds none. If neither gives a codec with an extension
                        // list, formatMatches stays neutral.
                        ImageCodecInfo codec = Imaging.GetCodecFromFormat( im.Bitmap.RawFormat );
                        if ( codec == null )
                            codec = Imaging.GetCodecFromFilename( file.Filename.ShortName );
                        ImageFormatFlags formats = parms.ImageTypes().ImageTypes();
                        if ( ( codec != null ) && ( codec.FilenameExtension != null ) )
                        {
                            // From here a match needs at least one selected flag whose token
                            // appears in the codec's extension list. With no flags selected, the
                            // format never matches.
                            formatMatches = false;
                            if ( ( formats & ImageFormatFlags.Primary ) != 0 )
                                formatMatches |= codec.FilenameExtension.Contains( TextUtils.DecodeBase64("SgBQAEUARwA=") );
                            if ( ( formats & ImageFormatFlags.Secondary ) != 0 )
                                formatMatches |= codec.FilenameExtension.Contains( TextUtils.DecodeBase64("VABJAEYARgA=") );
                            if( ( formats & ImageFormatFlags.Tertiary ) != 0 )
                                formatMatches |= codec.FilenameExtension.Contains( TextUtils.DecodeBase64("RwBJAEYA") );
                            if ( ( formats & ImageFormatFlags.Quaternary ) != 0 )
                                formatMatches |= codec.FilenameExtension.Contains( TextUtils.DecodeBase64("QgBNAFAA") );

                            if ( ( formats & ImageFormatFlags.Quinary ) != 0 )
                                formatMatches |= codec.FilenameExtension.Contains( TextUtils.DecodeBase64("UABOAEcA") );
                        }
                        res = searchParams.MatchAll ? ( res && formatMatches ) : ( res || formatMatches );
                        if ( res != searchParams.MatchAll )
                            return !searchParams.MatchAll;
                    }
                    // Reached only when no criterion decided early: true when every present
                    // criterion passed under MatchAll, and false when none matched otherwise,
                    // including when no criterion was set.
                    return res;
                }
            }
            return true;
        }

        public override Guid GUID
        {
            get { return guid; }
        }

        public override string Name
        {
            get { return name; }
        }

        public override string Description
        {
            get { return description; }
        }

        public override string Author
        {
            get { return author; }
        }

        public override Version Version
        {
            get { return version; }
        }

        public override DateTime ReleaseDate
        {
            get { return releaseDate; }
        }

        public override string WebSite
        {
            get { return webSite; }
        }
    }
}

namespace Common
{
    /// <summary>
    /// The values are numbered explicitly, so each name keeps its integer value if the members are
    /// reordered.
    /// </summary>
    internal enum ComparisonKind
    {
        Default = 0,
        Alternate = 1,
        Extended = 2
    }
}

namespace ImageFormats
{
    /// <summary>
    /// Each member is a distinct bit, so a selection can combine several types. AnalyzeFile tests
    /// each bit on its own against the codec's extension list.
    /// </summary>
    [Flags]
    internal enum ImageFormatFlags
    {
        None = 0,
        Primary = 0x1,
        Secondary = 0x2,
        Tertiary = 0x4,
        Quaternary = 0x8,
        Quinary = 0x10
    }
}

namespace AspectOrientation
{
    /// <summary>
    /// AnalyzeFile only acts on Landscape and Portrait. Any leaves the orientation result neutral.
    /// </summary>
    internal enum Orientation
    {
        Any = 0,
        Landscape = 1,
        Portrait = 2
    }
}
