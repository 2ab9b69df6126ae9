/*
 * Reads a zlib-compressed plot style table file into a nested dictionary of text values and turns
 * its plot styles into rows of display strings. The constructor decompresses the file, decodes it
 * as UTF-7 and walks the text line by line through a StringReader held in a field. Each name=value
 * line becomes a string entry, and a line ending in "{" starts a nested dictionary that GetList
 * fills from the same reader until a line ending in "}". GetParsed then reads the "plot_style" and
 * "custom_lineweight_table" entries and maps each style's numeric fields through static lookup
 * tables that Initialize builds from code and from embedded text resources. Errors inside the
 * parsing loops are shown in a message box and end that loop, so callers may receive partial data;
 * decompression errors and a missing "plot_style" entry propagate instead.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Ionic.Zlib;
using System.Text;
using System.Globalization;

namespace Realtime.AutoCAD.CTBReader
{
    /// <summary>
    /// All parsing happens in the constructor, so GetData and GetParsed only read the filled
    /// dictionary; the parser owns the StringReader over the decompressed text and releases it
    /// through Dispose.
    /// </summary>
    public class CTBParser : IDisposable
    {
        /// <summary>
        /// Bit masks tested against a style's color_policy value in GetPolicyDisplayString: bit 1
        /// decides the first policy column and bit 2 the second.
        /// </summary>
        internal const int DITHERING_ON = 1;
        internal const int GRAYSCALE_ON = 2;
        /// <summary>
        /// Color values that GetColorDisplayString reports as "CTB_USEOBJCOLOR" instead of turning
        /// them into an index or RGB triple.
        /// </summary>
        internal const int OBJECT_COLOR = -1;
        internal const int OBJECT_COLOR2 = -1006632961;
        /// <summary>
        /// Static lookup tables shared by every instance; Initialize reassigns all of them each
        /// time a parser is constructed.
        /// </summary>
        private static List<byte[]> _aciColors;
        /// <summary>
        /// Holds 28 entries, "CTB_USE_OBJ_LW" at index 0 followed by 27 width strings; GetParsed
        /// uses it whenever the file's custom table does not yield exactly 28 entries.
        /// </summary>
        private static List<string> _lineWeights;
        /// <summary>
        /// The end, fill, join and line type tables come from embedded text resources, one entry
        /// per line; lookups outside a table's range fall back to its last entry.
        /// </summary>
        private static List<string> _endStyles;
        private static List<string> _fillStyles;
        private static List<string> _joinStyles;
        private static List<string> _lineTypes;
        /// <summary>
        /// Top-level entries of the file; each value is either a string or a nested
        /// Dictionary&lt;string, object&gt; for a block. A duplicate name within one block makes
        /// Add throw, which stops parsing at that point.
        /// </summary>
        private Dictionary<string, object> _data = new Dictionary<string, object>();
        private List<string> JoinStyles { get { return _joinStyles; } }
        private List<string> EndStyles { get { return _endStyles; } }
        private List<string> FillStyles { get { return _fillStyles; } }
        private List<byte[]> AciColors { get { return _aciColors; } }
        private List<string> LineWeights { get { return _lineWeights; } }
        private List<string> LineTypes { get { return _lineTypes; } }
        /// <summary>
        /// Shared cursor for the recursive parse: the constructor and GetList both call ReadLine on
        /// this one reader, so a nested block consumes its own lines and the outer loop resumes
        /// after the block's closing line.
        /// </summary>
        private StringReader _reader;
        private bool disposedValue;
        #region "Constructors"
        /// <summary>
        /// Parses the whole file during construction. Exceptions from loading tables or
        /// decompressing happen before the try and reach the caller; errors during line parsing are
        /// shown in a message box and leave _data with the entries added before the failure.
        /// </summary>
        public CTBParser( string fileName )
            : base()
        {
            // Must run before any lookup; it loads the shared tables, and GetTable throws if an
            // embedded resource is missing.
            Initialize();
            // DecompressB skips the first 60 bytes of the file and inflates the remainder.
            byte[] decompTmp = DecompressB( fileName );
            UTF7Encoding utf = new UTF7Encoding( true );
            _reader = new StringReader( utf.GetString( decompTmp ) );
            try
            {
                // Ends when ReadLine returns null at the end of the text; blank lines are skipped,
                // and lines GetName rejects (no "=" and no trailing "{") are ignored.
                while ( true )
                {
                    string line = _reader.ReadLine();
                    if ( line == null ) break;
                    if ( line.Trim().Length != 0 )
                    {
                        string name = GetName( line );
                        if ( name != null )
                        {
                            // For a line ending in "{", GetValue recurses through GetList, which
                            // advances _reader past the whole block before this loop reads again.
                            object value = GetValue( line );
                            _data.Add( name, value );
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( "CTBParser: " + ex.Message + " " + ex.StackTrace , "Error" , MessageBoxButtons.OK , MessageBoxIcon.Error );
            }
        }
        public void New()
        {
        }
        #endregion
        #region "IDisposable"
        /// <summary>
        /// Managed resources are released only when called with disposing true from Dispose(); once
        /// disposedValue is set, later calls do nothing more.
        /// </summary>
        protected virtual void Dispose( bool disposing )
        {
            if ( !disposedValue )
            {
                if ( disposing )
                {
                    if ( _reader != null ) _reader.Dispose();
                }
            }
            this.disposedValue = true;
        }
        #endregion
        #region "Public Methods"
        /// <summary>
        /// Returns the dictionary the parser filled, not a copy, so changes made by a caller are
        /// seen by later GetParsed calls.
        /// </summary>
        public Dictionary<string, object> GetData()
        {
            return _data;
        }

        /// <summary>
        /// Returns the longest leading run of numeric characters and dots, e.g. "0.35 mm" gives
        /// "0.35" and "mm" gives an empty string.
        /// </summary>
        public string getNumericFromString( string pstrStringToStrip , int pintDecimalPlaces , bool pblnRound )
        {
            char dot = System.Convert.ToChar(".");
            int cnt = 0;
            foreach ( char c in pstrStringToStrip )
            {
                // char.IsNumber also accepts other Unicode numeric characters, and a run with
                // several dots such as "1.2.3" is kept whole, leaving rejection to the caller's
                // TryParse.
                if ( !char.IsNumber( c ) && c != dot ) break;
                cnt += 1;
            }
           return pstrStringToStrip.Substring( 0 , cnt );
        }

        /// <summary>
        /// Builds one 13-element string array per plot style in the order name, color, the two
        /// color policy flags, the two pen numbers, screen, line type, adaptive flag, line weight,
        /// end style, join style and fill style. A missing "plot_style" entry throws out of the
        /// method; a failure on any single style shows a message and returns the rows built before
        /// it.
        /// </summary>
        public List<string[]> GetParsed()
        {
            // Stays null if the custom table cannot be read, which selects the built-in weights
            // below.
            List<string> weights = null;
            try
            {
                // Each value of the custom table, in the dictionary's enumeration order, becomes
                // one entry after the placeholder at index 0.
                Dictionary<string, object> wt = (Dictionary<string, object>)_data[ "custom_lineweight_table" ];
                // A fresh NumberFormatInfo uses "." as the decimal separator regardless of the
                // current culture; with NumberDecimalDigits 4, 0.13 prints as "0.1300", the same
                // shape as the built-in strings.
                NumberFormatInfo iFormat = new NumberFormatInfo();
                iFormat.NumberDecimalDigits = 4;
                weights = new List<string>();
                weights.Capacity = 28;
                weights.Add( "CTB_USE_OBJ_LW" );
                foreach ( object o in wt.Values )
                {
                    double weightnbr = 0.0;
                    double tmpw = 0.0;
                    // Example: a stored "0.25" passes through unchanged; a value starting with a
                    // non-numeric character yields "", fails TryParse and falls back to 0.25 after
                    // a message.
                    string tmp = getNumericFromString( System.Convert.ToString( o ) , 0 , true );
                    if ( double.TryParse( tmp , NumberStyles.Float , CultureInfo.InvariantCulture , out tmpw ) )
                    {
                        weightnbr = tmpw;
                    }
                    else
                    {
                        MessageBox.Show( "Can't convert to double??: " + tmp);
                        weightnbr = 0.25;
                    }
                    // Rounded to 3 places before being printed with 4, e.g. 1.0583 becomes 1.058
                    // and then "1.0580".
                    double rndW = System.Math.Round( weightnbr , 3, MidpointRounding.AwayFromZero );
                    weights.Add( rndW.ToString( "N"  , iFormat) );
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( "GetParsed_1: " + ex.Message + ex.StackTrace , "Error" , MessageBoxButtons.OK , MessageBoxIcon.Error );
            }
            // Custom weights are used only with exactly 28 entries, the placeholder plus 27
            // values, so a list cut short by a failure or a table of another size falls back to
            // the built-in list.
            List<string> lineWeights = ( weights != null && weights.Count == 28 ) ? weights : _lineWeights;
            List<string[]> _styles = new List<string[]>();
            // Outside any try: a file without "plot_style" throws KeyNotFoundException and a
            // non-dictionary value throws InvalidCastException to the caller.
            Dictionary<string, object> plotStyleTable = ( Dictionary<string, object> )_data[ "plot_style" ];
            // mode_color serves as scratch for several unrelated integer fields below, and each
            // use assigns it first.
            int mode_color = 0;
            int color = 0;
            try
            {
                // Each style must itself be a nested block; a string value here throws
                // InvalidCastException, which the catch reports and which ends the loop.
                foreach ( Dictionary<string, object> ps in plotStyleTable.Values )
                {
                    string name = string.Empty;
                    string color_name = string.Empty;
                    string policy_obj = string.Empty;
                    string policy_nonobj = string.Empty;
                    string pen = string.Empty;
                    string pen2 = string.Empty;
                    string screen = string.Empty;
                    string linetype = string.Empty;
                    string adaptive = string.Empty;
                    string lineweight = string.Empty;
                    string endstyle = string.Empty;
                    string joinstyle = string.Empty;
                    string fillstyle = string.Empty;
                    // Splits on "_" and joins the first two parts with a space, e.g. "Color_7"
                    // becomes "Color 7"; parts after a second "_" are dropped, and a name without
                    // "_" throws on strTmpName[1], ending the loop.
                    string[] strTmpName = System.Convert.ToString(ps["localized_name"]).Split(System.Convert.ToChar("_"));
                    name = String.Format("{0} {1}", strTmpName[0].TrimStart(System.Convert.ToChar(34)), strTmpName[1]);
                    color = ParseInteger( ps[ "color" ] );
                    // The display follows "color" unless an optional "mode_color" entry is present
                    // and differs, in which case mode_color is shown; every other key read below
                    // is required.
                    color_name = GetColorDisplayString( color );
                    if ( ps.ContainsKey( "mode_color" ) )
                    {
                        mode_color = ParseInteger( ps[ "mode_color" ] );
                        if ( color != mode_color ) color_name = GetColorDisplayString( mode_color );
                    }
                    // Example: color_policy 3 gives "CTB_ON" in both columns, while 2 gives
                    // "CTB_OFF" then "CTB_ON".
                    mode_color = ParseInteger( ps[ "color_policy" ] );
                    policy_obj = GetPolicyDisplayString( mode_color , DITHERING_ON );
                    policy_nonobj = GetPolicyDisplayString( mode_color , GRAYSCALE_ON );
                    // A pen value of 0 displays as "CTB_AUTO"; any other value is shown as its
                    // stored string.
                    pen = GetPenNumberDisplayString( ps[ "physical_pen_number" ] );
                    pen2 = GetPenNumberDisplayString( ps[ "virtual_pen_number" ] );
                    screen = GetScreenDisplayString( ps[ "screen" ] );
                    linetype = GetDisplayStringFromTable( ps[ "linetype" ] , _lineTypes );
                    adaptive = GetAdaptiveLTDisplayString( ps[ "adaptive_linetype" ] );
                    mode_color = ParseInteger( ps[ "lineweight" ] );
                    string adj = string.Empty;
                    // Index 0 selects "CTB_USE_OBJ_LW" and gets no unit; every other index,
                    // including out-of-range values clamped to the last entry, gets "mm" appended,
                    // e.g. 9 with the built-in table gives "0.2500mm".
                    if (mode_color == 0) {
                        adj = "";
                    } else {
                        adj = "mm";
                    }
                    lineweight = GetDisplayStringFromTable( mode_color , lineWeights ) + adj;
                    // Stored fill values are offset by 64, so 64 maps to the first table entry,
                    // e.g. 66 to index 2; results outside the table go to its last entry.
                    mode_color = ParseInteger( ps[ "fill_style" ] ) - 64;
                    fillstyle =  GetDisplayStringFromTable( mode_color , _fillStyles );
                    endstyle = GetDisplayStringFromTable( ps[ "end_style" ] , _endStyles );
                    mode_color = ParseInteger( ps[ "join_style" ] );
                    // Join values of 5 or more are clamped to index 4; negative values fall to the
                    // table's last entry inside GetDisplayStringFromTable.
                    if ( mode_color >= 5 ) mode_color = 4;
                    joinstyle = GetDisplayStringFromTable( mode_color, _joinStyles  );
                    // This column order is what callers of GetParsed index into.
                    string[] style = new string[] 
                    {
                        name , color_name , policy_obj , policy_nonobj , pen , pen2 , screen,
                        linetype , adaptive , lineweight , endstyle , joinstyle , fillstyle
                    };
                    _styles.Add( style );
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( "CTBParser: " + ex.Message + " " + ex.StackTrace , "Error" , MessageBoxButtons.OK , MessageBoxIcon.Error );
            }
            return _styles;
        }
        #endregion
        #region "Private Methods"
        #region "Parsing"
        /// <summary>
        /// Reads the body of a block whose opening line the caller has already consumed, recursing
        /// for inner blocks through GetValue, and returns on a line ending in "}" without storing
        /// that line. The check runs before trimming, so spaces after the brace keep the block
        /// open, and a name=value line ending in "}" closes the block without being stored. If the
        /// text ends first, the null line makes EndsWith throw, the catch shows a message and the
        /// partial dictionary is returned.
        /// </summary>
        private Dictionary<string, object> GetList()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            try
            {
                while ( true )
                {
                    string line = _reader.ReadLine();
                    if ( line.EndsWith( "}" ) ) return data;
                    if ( line.Trim().Length > 0 )
                    {
                        string name = GetName( line );
                        if ( name != null )
                        {
                            object value = GetValue( line );
                            data.Add( name, value );
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( "GetList: " + ex.Message + " " + ex.StackTrace , "Error" , MessageBoxButtons.OK , MessageBoxIcon.Error );
            }
            return data;
        }
        /// <summary>
        /// Returns the trimmed key of a line: the text before a trailing "{" for a block opener,
        /// otherwise the text before the first "="; a line with neither returns null so callers
        /// skip it. Examples: "  color=-1" gives "color" and "plot_style{" gives "plot_style".
        /// </summary>
        private string GetName( string line )
        {
            string result = null;
            try
            {
                if ( line.EndsWith( "{" ) )
                {
                    result = line.Substring( 0, line.Length - 1 );
                }
                else
                {
                    string[] tokens = line.Split( '=' );
                    if ( tokens.Length < 2 ) return null;
                    result = tokens[ 0 ];
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( "GetName: " + ex.Message + " " + ex.StackTrace , "Error" , MessageBoxButtons.OK , MessageBoxIcon.Error );
            }
            return result.Trim();
        }
        /// <summary>
        /// The value is the text between the first and second "=" with leading quotes removed and
        /// any trailing quote kept, so description="a=b yields "a"; a block opener instead returns
        /// the nested dictionary built by GetList, consuming lines from the shared reader.
        /// </summary>
        private object GetValue( string line )
        {
            if ( line.EndsWith( "{" ) ) return GetList();
            return line.Split( '=' )[ 1 ].TrimStart( '"' );
        }
        #endregion
        #region "IDisposable Support"
        /// <summary>
        /// Releases the reader; _data is not cleared, so GetData and GetParsed keep returning the
        /// parsed content.
        /// </summary>
        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        #endregion
        #region "Display"
        /// <summary>
        /// Accepts exactly "TRUE" or "FALSE", case-sensitive; any other text, or a non-string
        /// value, throws, which GetParsed reports and which ends its loop.
        /// </summary>
        private string GetAdaptiveLTDisplayString( object value )
        {
            string src = ( string )value;
            if ( src.Equals( "TRUE" ) ) return "CTB_ON";
            else if ( src.Equals( "FALSE" ) ) return "CTB_OFF";
            else throw new Exception( "ERR_BADFILEFORMAT" );
        }
        /// <summary>
        /// Non-negative values display as "Color n" directly. Other negative values are treated as
        /// packed colors in BitConverter's little-endian byte order, byte 2 shown as red, byte 1 as
        /// green and byte 0 as blue. When the high byte is 195 or 255 the triple is looked up in
        /// the color table and reported as "Color i+1" for the first match; otherwise, or with no
        /// match, it is shown as "RGB r,g,b".
        /// </summary>
        private string GetColorDisplayString( int color )
        {
            if ( color == OBJECT_COLOR || color == OBJECT_COLOR2 ) return "CTB_USEOBJCOLOR";
            else if ( color < 0 )
            {
                byte[] convert = BitConverter.GetBytes( color );
                if ( convert[ 3 ] == 195 || convert[ 3 ] == 255 )
                {
                    // Example: -16776961 gives bytes 255, 0, 0, 255 from low to high; the high
                    // byte is 255 and the triple 0,0,255 first matches entry 4, so the result is
                    // "Color 5". Entries 0 and 9 hold the same bytes, so 255,0,0 always reports
                    // "Color 1". Indexes 0 to 254 cover the whole 255-entry table.
                    for ( int i = 0; i <= 254; i++ )
                    {
                        try
                        {
                            byte[] arr = _aciColors[i];
                            if ( arr[ 0 ] == convert[ 2 ] && arr[ 1 ] == convert[ 1 ] && arr[ 2 ] == convert[ 0 ] ) return string.Format( "Color {0}", i + 1 );
                        }
                        catch ( Exception ex )
                        {
                            MessageBox.Show( "GetColorDisplayString " + i.ToString() + " : " + ex.Message + " " + ex.StackTrace , "Error" , MessageBoxButtons.OK , MessageBoxIcon.Error );
                        }
                    }
                }
                return string.Format( "RGB {0},{1},{2}", convert[ 2 ], convert[ 1 ], convert[ 0 ] );
            }
            return string.Format( "Color {0}", color );
        }
        /// <summary>
        /// Any index outside 0..Count-1 becomes the last entry, e.g. 30 or -1 on the 28-entry
        /// weight table both give "2.1100"; an empty table makes the index -1 and throws.
        /// </summary>
        private string GetDisplayStringFromTable( int value, List<string> table )
        {
            if ( value < 0 | value > table.Count - 1 ) value = table.Count - 1;
            return table[value];
        }
        /// <summary>
        /// Parses the stored string with ParseInteger first, so a non-numeric or nested value
        /// throws before any lookup.
        /// </summary>
        private string GetDisplayStringFromTable( object value, List<string> table )
        {
            int val = ParseInteger( value );
            return GetDisplayStringFromTable( val, table );
        }
        /// <summary>
        /// Convert.ToByte throws for text outside 0..255; values outside 64..73 become 73, and the
        /// result is used directly as the table index.
        /// </summary>
        private string GetFillStyleDisplayString( string value )
        {
            byte val = Convert.ToByte( value );
            if ( val < 64 | val > 73 ) val = 73;
            return _fillStyles[val];
        }
        private string GetPenNumberDisplayString( object value )
        {
            string src = ( string )value;
            if ( ParseInteger( src ) == 0 ) return "CTB_AUTO";
            else return src;
        }
        /// <summary>
        /// Example: value 3 with modifier 2 gives 3 &amp; 2 = 2 and "CTB_ON"; value 1 with modifier
        /// 2 gives 0 and "CTB_OFF".
        /// </summary>
        private string GetPolicyDisplayString( int value, int modifier )
        {
            if ( ( value & modifier ) == modifier ) return "CTB_ON";
            else return "CTB_OFF";
        }
        /// <summary>
        /// Values below 0 or above 100 display as "100", e.g. -5 gives "100" while 40 gives "40".
        /// </summary>
        private string GetScreenDisplayString( object value )
        {
            int val = ParseInteger( value );
            if ( val < 0 | val > 100 ) val = 100;
            return val.ToString( CultureInfo.InvariantCulture );
        }
        #endregion
        /// <summary>
        /// Accepts digits with an optional leading "-": "12" gives 12 and "-1" gives -1;
        /// whitespace, decimal points or group separators throw FormatException, and values beyond
        /// the int range throw OverflowException.
        /// </summary>
        private int ParseInteger( string value )
        {
            NumberFormatInfo source = new NumberFormatInfo();
            source.PositiveSign = string.Empty;
            return int.Parse( value, NumberStyles.AllowLeadingSign, source );
        }
        /// <summary>
        /// Casts before parsing, so a nested block passed here throws InvalidCastException.
        /// </summary>
        private int ParseInteger( object value )
        {
            return ParseInteger( ( string )value );
        }
        #region "IO"
        /// <summary>
        /// Expects two little-endian 32-bit sizes at offset 52, the uncompressed length and then
        /// the compressed length, and reads exactly the compressed length of bytes that follow;
        /// either size being zero is rejected as a bad format.
        /// </summary>
        private byte[] Decompress( string fileName )
        {
            using ( FileStream reader = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) )
            {
                using ( BinaryReader bReader = new BinaryReader( reader ) )
                {
                    reader.Seek( 52, System.IO.SeekOrigin.Begin );
                    uint uSize = bReader.ReadUInt32();
                    uint cSize = bReader.ReadUInt32();
                    if ( uSize == 0 | cSize == 0 ) throw new Exception( "ERR_BADFILEFORMAT" );
                    byte[] inData = bReader.ReadBytes( Convert.ToInt32( cSize ) );
                    // The output buffer is one byte larger than the declared size; the loop below
                    // stops once output reaches that length or all input has been fed.
                    byte[] outData = new byte[Convert.ToInt32( uSize ) + 1];
                    ZlibCodec decompressor = new ZlibCodec();
                    decompressor.InputBuffer = inData;
                    decompressor.OutputBuffer = outData;
                    if ( decompressor.InitializeInflate() != 0 ) throw new Exception( "ERR_ZLIBINIT" );
                    bool flag = true;
                    // Each pass gives the codec one byte of input and one byte of output room, so
                    // inflation proceeds a byte at a time; Z_OK continues the while loop, stream
                    // end leaves it with success, and any other code leaves it with flag false.
                    while ( decompressor.TotalBytesOut < outData.Length && decompressor.TotalBytesIn < inData.Length )
                    {
                        decompressor.AvailableBytesOut = 1;
                        decompressor.AvailableBytesIn = decompressor.AvailableBytesOut;
                        switch ( decompressor.Inflate( FlushType.None ) )
                        {
                            case ZlibConstants.Z_OK:
                                {
                                    continue;
                                }
                            case ZlibConstants.Z_STREAM_END:
                                {
                                    break;
                                }
                            default:
                                {
                                    flag = false;
                                    break;
                                }
                        }
                        break;
                    }
                    // EndInflate runs on both outcomes, before the data is returned or ERR_UNCOMP
                    // is thrown.
                    decompressor.EndInflate();
                    if ( flag ) return outData;
                    else throw new Exception( "ERR_UNCOMP" );
                }
            }
        }

        /// <summary>
        /// Inflates everything after the first 60 bytes as a single zlib stream and returns exactly
        /// the decompressed bytes. A file shorter than 60 bytes gives a negative count, which
        /// ReadBytes rejects with an exception; every exception here reaches the constructor's
        /// caller.
        /// </summary>
        private byte[] DecompressB( string fileName )
        {
            using ( FileStream reader = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) )
            {
                using ( BinaryReader bReader = new BinaryReader( reader ) )
                {
                    reader.Seek( 60, System.IO.SeekOrigin.Begin );
                    int size = System.Convert.ToInt32(reader.Length - 60);
                    byte[] data = bReader.ReadBytes(size);
                    using ( MemoryStream stream = new MemoryStream(data))
                    {
                        using ( Stream stream2 = new ZlibStream(stream, CompressionMode.Decompress))
                        {
                            using ( MemoryStream stream3 = new MemoryStream())
                            {
                                int count = -1;
                                // The read buffer is sized to the compressed length; Read may
                                // return fewer bytes than asked, so the loop keeps going until it
                                // returns 0 at the end of the stream.
                                byte[] buffer = new byte[data.Length];
                                while ( count != 0 )
                                {
                                    count = stream2.Read( buffer , 0 , buffer.Length );
                                    if ( count > 0 )
                                    {
                                        stream3.Write( buffer , 0 , count );
                                    }
                                }
                                // An empty decompressed result is treated as a bad file.
                                if ( stream3.Length > 0 )
                                {
                                    return stream3.ToArray();
                                }
                                else throw new Exception( "ERR_UNCOMP" );
                            }
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Builds all six shared tables; since the constructor calls it, every new parser reloads
        /// them and replaces the lists seen by existing instances.
        /// </summary>
        private static void Initialize()
        {
            _aciColors = GetAciColors();
            _endStyles = GetTable( "EndStyles" );
            _fillStyles = GetTable( "FillStyles" );
            _joinStyles = GetTable( "JoinStyles" );
            _lineTypes = GetTable( "LineTypes" );
            _lineWeights = GetLineWeights();
        }
        /// <summary>
        /// Returns 255 three-byte entries in a fixed order; position i is the basis of the "Color
        /// i+1" label in GetColorDisplayString, so inserting or removing an entry shifts every
        /// label after it. Each entry is compared in red, green, blue order.
        /// </summary>
        private static List<byte[]> GetAciColors()
        {
            List<byte[]> colors = new List<byte[]>();
            colors.Add( new byte[] { 255, 0, 0 } );
            colors.Add( new byte[] { 255, 255, 0 } );
            colors.Add( new byte[] { 0, 255, 0 } );
            colors.Add( new byte[] { 0, 255, 255 } );
            colors.Add( new byte[] { 0, 0, 255 } );
            colors.Add( new byte[] { 255, 0, 255 } );
            colors.Add( new byte[] { 0, 0, 0 } );
            colors.Add( new byte[] { 128, 128, 128 } );
            colors.Add( new byte[] { 192, 192, 192 } );
            colors.Add( new byte[] { 255, 0, 0 } );
            colors.Add( new byte[] { 255, 127, 127 } );
            colors.Add( new byte[] { 165, 0, 0 } );
            colors.Add( new byte[] { 165, 82, 82 } );
            colors.Add( new byte[] { 127, 0, 0 } );
            colors.Add( new byte[] { 127, 63, 63 } );
            colors.Add( new byte[] { 76, 0, 0 } );
            colors.Add( new byte[] { 76, 38, 38 } );
            colors.Add( new byte[] { 38, 0, 0 } );
            colors.Add( new byte[] { 38, 19, 19 } );
            colors.Add( new byte[] { 255, 63, 0 } );
            colors.Add( new byte[] { 255, 159, 127 } );
            colors.Add( new byte[] { 165, 41, 0 } );
            colors.Add( new byte[] { 165, 103, 82 } );
            colors.Add( new byte[] { 127, 31, 0 } );
            colors.Add( new byte[] { 127, 79, 63 } );
            colors.Add( new byte[] { 76, 19, 0 } );
            colors.Add( new byte[] { 76, 47, 38 } );
            colors.Add( new byte[] { 38, 9, 0 } );
            colors.Add( new byte[] { 38, 23, 19 } );
            colors.Add( new byte[] { 255, 127, 0 } );
            colors.Add( new byte[] { 255, 191, 127 } );
            colors.Add( new byte[] { 165, 82, 0 } );
            colors.Add( new byte[] { 165, 124, 82 } );
            colors.Add( new byte[] { 127, 63, 0 } );
            colors.Add( new byte[] { 127, 95, 63 } );
            colors.Add( new byte[] { 76, 38, 0 } );
            colors.Add( new byte[] { 76, 57, 38 } );
            colors.Add( new byte[] { 38, 19, 0 } );
            colors.Add( new byte[] { 38, 28, 19 } );
            colors.Add( new byte[] { 255, 191, 0 } );
            colors.Add( new byte[] { 255, 223, 127 } );
            colors.Add( new byte[] { 165, 124, 0 } );
            colors.Add( new byte[] { 165, 145, 82 } );
            colors.Add( new byte[] { 127, 95, 0 } );
            colors.Add( new byte[] { 127, 111, 63 } );
            colors.Add( new byte[] { 76, 57, 0 } );
            colors.Add( new byte[] { 76, 66, 38 } );
            colors.Add( new byte[] { 38, 28, 0 } );
            colors.Add( new byte[] { 38, 33, 19 } );
            colors.Add( new byte[] { 255, 255, 0 } );
            colors.Add( new byte[] { 255, 255, 127 } );
            colors.Add( new byte[] { 165, 165, 0 } );
            colors.Add( new byte[] { 165, 165, 82 } );
            colors.Add( new byte[] { 127, 127, 0 } );
            colors.Add( new byte[] { 127, 127, 63 } );
            colors.Add( new byte[] { 76, 76, 0 } );
            colors.Add( new byte[] { 76, 76, 38 } );
            colors.Add( new byte[] { 38, 38, 0 } );
            colors.Add( new byte[] { 38, 38, 19 } );
            colors.Add( new byte[] { 191, 255, 0 } );
            colors.Add( new byte[] { 223, 255, 127 } );
            colors.Add( new byte[] { 124, 165, 0 } );
            colors.Add( new byte[] { 145, 165, 82 } );
            colors.Add( new byte[] { 95, 127, 0 } );
            colors.Add( new byte[] { 111, 127, 63 } );
            colors.Add( new byte[] { 57, 76, 0 } );
            colors.Add( new byte[] { 66, 76, 38 } );
            colors.Add( new byte[] { 28, 38, 0 } );
            colors.Add( new byte[] { 33, 38, 19 } );
            colors.Add( new byte[] { 127, 255, 0 } );
            colors.Add( new byte[] { 191, 255, 127 } );
            colors.Add( new byte[] { 82, 165, 0 } );
            colors.Add( new byte[] { 124, 165, 82 } );
            colors.Add( new byte[] { 63, 127, 0 } );
            colors.Add( new byte[] { 95, 127, 63 } );
            colors.Add( new byte[] { 38, 76, 0 } );
            colors.Add( new byte[] { 57, 76, 38 } );
            colors.Add( new byte[] { 19, 38, 0 } );
            colors.Add( new byte[] { 28, 38, 19 } );
            colors.Add( new byte[] { 63, 255, 0 } );
            colors.Add( new byte[] { 159, 255, 127 } );
            colors.Add( new byte[] { 41, 165, 0 } );
            colors.Add( new byte[] { 103, 165, 82 } );
            colors.Add( new byte[] { 31, 127, 0 } );
            colors.Add( new byte[] { 79, 127, 63 } );
            colors.Add( new byte[] { 19, 76, 0 } );
            colors.Add( new byte[] { 47, 76, 38 } );
            colors.Add( new byte[] { 9, 38, 0 } );
            colors.Add( new byte[] { 23, 38, 19 } );
            colors.Add( new byte[] { 0, 255, 0 } );
            colors.Add( new byte[] { 127, 255, 127 } );
            colors.Add( new byte[] { 0, 165, 0 } );
            colors.Add( new byte[] { 82, 165, 82 } );
            colors.Add( new byte[] { 0, 127, 0 } );
            colors.Add( new byte[] { 63, 127, 63 } );
            colors.Add( new byte[] { 0, 76, 0 } );
            colors.Add( new byte[] { 38, 76, 38 } );
            colors.Add( new byte[] { 0, 38, 0 } );
            colors.Add( new byte[] { 19, 38, 19 } );
            colors.Add( new byte[] { 0, 255, 63 } );
            colors.Add( new byte[] { 127, 255, 159 } );
            colors.Add( new byte[] { 0, 165, 41 } );
            colors.Add( new byte[] { 82, 165, 103 } );
            colors.Add( new byte[] { 0, 127, 31 } );
            colors.Add( new byte[] { 63, 127, 79 } );
            colors.Add( new byte[] { 0, 76, 19 } );
            colors.Add( new byte[] { 38, 76, 47 } );
            colors.Add( new byte[] { 0, 38, 9 } );
            colors.Add( new byte[] { 19, 38, 23 } );
            colors.Add( new byte[] { 0, 255, 127 } );
            colors.Add( new byte[] { 127, 255, 191 } );
            colors.Add( new byte[] { 0, 165, 82 } );
            colors.Add( new byte[] { 82, 165, 124 } );
            colors.Add( new byte[] { 0, 127, 63 } );
            colors.Add( new byte[] { 63, 127, 95 } );
            colors.Add( new byte[] { 0, 76, 38 } );
            colors.Add( new byte[] { 38, 76, 57 } );
            colors.Add( new byte[] { 0, 38, 19 } );
            colors.Add( new byte[] { 19, 38, 28 } );
            colors.Add( new byte[] { 0, 255, 191 } );
            colors.Add( new byte[] { 127, 255, 223 } );
            colors.Add( new byte[] { 0, 165, 124 } );
            colors.Add( new byte[] { 82, 165, 145 } );
            colors.Add( new byte[] { 0, 127, 95 } );
            colors.Add( new byte[] { 63, 127, 111 } );
            colors.Add( new byte[] { 0, 76, 57 } );
            colors.Add( new byte[] { 38, 76, 66 } );
            colors.Add( new byte[] { 0, 38, 28 } );
            colors.Add( new byte[] { 19, 38, 33 } );
            colors.Add( new byte[] { 0, 255, 255 } );
            colors.Add( new byte[] { 127, 255, 255 } );
            colors.Add( new byte[] { 0, 165, 165 } );
            colors.Add( new byte[] { 82, 165, 165 } );
            colors.Add( new byte[] { 0, 127, 127 } );
            colors.Add( new byte[] { 63, 127, 127 } );
            colors.Add( new byte[] { 0, 76, 76 } );
            colors.Add( new byte[] { 38, 76, 76 } );
            colors.Add( new byte[] { 0, 38, 38 } );
            colors.Add( new byte[] { 19, 38, 38 } );
            colors.Add( new byte[] { 0, 191, 255 } );
            colors.Add( new byte[] { 127, 223, 255 } );
            colors.Add( new byte[] { 0, 124, 165 } );
            colors.Add( new byte[] { 82, 145, 165 } );
            colors.Add( new byte[] { 0, 95, 127 } );
            colors.Add( new byte[] { 63, 111, 127 } );
            colors.Add( new byte[] { 0, 57, 76 } );
            colors.Add( new byte[] { 38, 66, 76 } );
            colors.Add( new byte[] { 0, 28, 38 } );
            colors.Add( new byte[] { 19, 33, 38 } );
            colors.Add( new byte[] { 0, 127, 255 } );
            colors.Add( new byte[] { 127, 191, 255 } );
            colors.Add( new byte[] { 0, 82, 165 } );
            colors.Add( new byte[] { 82, 124, 165 } );
            colors.Add( new byte[] { 0, 63, 127 } );
            colors.Add( new byte[] { 63, 95, 127 } );
            colors.Add( new byte[] { 0, 38, 76 } );
            colors.Add( new byte[] { 38, 57, 76 } );
            colors.Add( new byte[] { 0, 19, 38 } );
            colors.Add( new byte[] { 19, 28, 38 } );
            colors.Add( new byte[] { 0, 63, 255 } );
            colors.Add( new byte[] { 127, 159, 255 } );
            colors.Add( new byte[] { 0, 41, 165 } );
            colors.Add( new byte[] { 82, 103, 165 } );
            colors.Add( new byte[] { 0, 31, 127 } );
            colors.Add( new byte[] { 63, 79, 127 } );
            colors.Add( new byte[] { 0, 19, 76 } );
            colors.Add( new byte[] { 38, 47, 76 } );
            colors.Add( new byte[] { 0, 9, 38 } );
            colors.Add( new byte[] { 19, 23, 38 } );
            colors.Add( new byte[] { 0, 0, 255 } );
            colors.Add( new byte[] { 127, 127, 255 } );
            colors.Add( new byte[] { 0, 0, 165 } );
            colors.Add( new byte[] { 82, 82, 165 } );
            colors.Add( new byte[] { 0, 0, 127 } );
            colors.Add( new byte[] { 63, 63, 127 } );
            colors.Add( new byte[] { 0, 0, 76 } );
            colors.Add( new byte[] { 38, 38, 76 } );
            colors.Add( new byte[] { 0, 0, 38 } );
            colors.Add( new byte[] { 19, 19, 38 } );
            colors.Add( new byte[] { 63, 0, 255 } );
            colors.Add( new byte[] { 159, 127, 255 } );
            colors.Add( new byte[] { 41, 0, 165 } );
            colors.Add( new byte[] { 103, 82, 165 } );
            colors.Add( new byte[] { 31, 0, 127 } );
            colors.Add( new byte[] { 79, 63, 127 } );
            colors.Add( new byte[] { 19, 0, 76 } );
            colors.Add( new byte[] { 47, 38, 76 } );
            colors.Add( new byte[] { 9, 0, 38 } );
            colors.Add( new byte[] { 23, 19, 38 } );
            colors.Add( new byte[] { 127, 0, 255 } );
            colors.Add( new byte[] { 191, 127, 255 } );
            colors.Add( new byte[] { 82, 0, 165 } );
            colors.Add( new byte[] { 124, 82, 165 } );
            colors.Add( new byte[] { 63, 0, 127 } );
            colors.Add( new byte[] { 95, 63, 127 } );
            colors.Add( new byte[] { 38, 0, 76 } );
            colors.Add( new byte[] { 57, 38, 76 } );
            colors.Add( new byte[] { 19, 0, 38 } );
            colors.Add( new byte[] { 28, 19, 38 } );
            colors.Add( new byte[] { 191, 0, 255 } );
            colors.Add( new byte[] { 223, 127, 255 } );
            colors.Add( new byte[] { 124, 0, 165 } );
            colors.Add( new byte[] { 145, 82, 165 } );
            colors.Add( new byte[] { 95, 0, 127 } );
            colors.Add( new byte[] { 111, 63, 127 } );
            colors.Add( new byte[] { 57, 0, 76 } );
            colors.Add( new byte[] { 66, 38, 76 } );
            colors.Add( new byte[] { 28, 0, 38 } );
            colors.Add( new byte[] { 33, 19, 38 } );
            colors.Add( new byte[] { 255, 0, 255 } );
            colors.Add( new byte[] { 255, 127, 255 } );
            colors.Add( new byte[] { 165, 0, 165 } );
            colors.Add( new byte[] { 165, 82, 165 } );
            colors.Add( new byte[] { 127, 0, 127 } );
            colors.Add( new byte[] { 127, 63, 127 } );
            colors.Add( new byte[] { 76, 0, 76 } );
            colors.Add( new byte[] { 76, 38, 76 } );
            colors.Add( new byte[] { 38, 0, 38 } );
            colors.Add( new byte[] { 38, 19, 38 } );
            colors.Add( new byte[] { 255, 0, 191 } );
            colors.Add( new byte[] { 255, 127, 223 } );
            colors.Add( new byte[] { 165, 0, 124 } );
            colors.Add( new byte[] { 165, 82, 145 } );
            colors.Add( new byte[] { 127, 0, 95 } );
            colors.Add( new byte[] { 127, 63, 111 } );
            colors.Add( new byte[] { 76, 0, 57 } );
            colors.Add( new byte[] { 76, 38, 66 } );
            colors.Add( new byte[] { 38, 0, 28 } );
            colors.Add( new byte[] { 38, 19, 33 } );
            colors.Add( new byte[] { 255, 0, 127 } );
            colors.Add( new byte[] { 255, 127, 191 } );
            colors.Add( new byte[] { 165, 0, 82 } );
            colors.Add( new byte[] { 165, 82, 124 } );
            colors.Add( new byte[] { 127, 0, 63 } );
            colors.Add( new byte[] { 127, 63, 95 } );
            colors.Add( new byte[] { 76, 0, 38 } );
            colors.Add( new byte[] { 76, 38, 57 } );
            colors.Add( new byte[] { 38, 0, 19 } );
            colors.Add( new byte[] { 38, 19, 28 } );
            colors.Add( new byte[] { 255, 0, 63 } );
            colors.Add( new byte[] { 255, 127, 159 } );
            colors.Add( new byte[] { 165, 0, 41 } );
            colors.Add( new byte[] { 165, 82, 103 } );
            colors.Add( new byte[] { 127, 0, 31 } );
            colors.Add( new byte[] { 127, 63, 79 } );
            colors.Add( new byte[] { 76, 0, 19 } );
            colors.Add( new byte[] { 76, 38, 47 } );
            colors.Add( new byte[] { 38, 0, 9 } );
            colors.Add( new byte[] { 38, 19, 23 } );
            colors.Add( new byte[] { 84, 84, 84 } );
            colors.Add( new byte[] { 118, 118, 118 } );
            colors.Add( new byte[] { 152, 152, 152 } );
            colors.Add( new byte[] { 186, 186, 186 } );
            colors.Add( new byte[] { 220, 220, 220 } );
            colors.Add( new byte[] { 0, 0, 0 } );
            return colors;
        }
        /// <summary>
        /// Built-in weight strings printed with four decimals like the custom table in GetParsed;
        /// the stored lineweight value is the index into this list, so order matters and index 0
        /// stays the placeholder.
        /// </summary>
        private static List<string> GetLineWeights()
        {
            List<string> weights = new List<string>();
            weights.Capacity = 28;
            weights.Add( "CTB_USE_OBJ_LW" );
            weights.Add( "0.0000" );
            weights.Add( "0.0500" );
            weights.Add( "0.0900" );
            weights.Add( "0.1000" );
            weights.Add( "0.1300" );
            weights.Add( "0.1500" );
            weights.Add( "0.1800" );
            weights.Add( "0.2000" );
            weights.Add( "0.2500" );
            weights.Add( "0.3000" );
            weights.Add( "0.3500" );
            weights.Add( "0.4000" );
            weights.Add( "0.4500" );
            weights.Add( "0.5000" );
            weights.Add( "0.5300" );
            weights.Add( "0.6000" );
            weights.Add( "0.6500" );
            weights.Add( "0.7000" );
            weights.Add( "0.8000" );
            weights.Add( "0.9000" );
            weights.Add( "1.0000" );
            weights.Add( "1.0600" );
            weights.Add( "1.2000" );
            weights.Add( "1.4000" );
            weights.Add( "1.5800" );
            weights.Add( "2.0000" );
            weights.Add( "2.1100" );
            return weights;
        }
        /// <summary>
        /// Loads the embedded text resource "CTBReader.Tables.&lt;name&gt;_en.txt" and returns its
        /// lines in order; only the "_en" resources are read. A missing resource makes
        /// GetManifestResourceStream return null and the StreamReader constructor throw
        /// ArgumentNullException.
        /// </summary>
        private static List<string> GetTable( string name )
        {
            List<string> table = new List<string>();
            string cult = "_en";
            string path = string.Format( "CTBReader.Tables.{0}{1}.txt" , name , cult );
            System.Reflection.Assembly asm = typeof( CTBParser ).Assembly;
            using ( Stream stream = asm.GetManifestResourceStream( path ) )
            {
                using ( StreamReader reader = new StreamReader( stream ) )
                {
                    while ( reader.Peek() >= 0 ) table.Add( reader.ReadLine() );
                }
            }
            return table;
        }
        #endregion
    }
}
