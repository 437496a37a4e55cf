using System;

using Syncfusion.DLS.XML;
using Syncfusion.DLS;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Shared;
using Syncfusion.Pdf.Implementation.XmlSerialization;

namespace Syncfusion.Pdf.DLS
{
	/// <summary>
	/// Represents shape properties for Pdf format.
	/// </summary>
	public class PDFShapeFormat : ShapeFormat
	{
        #region Overrides

        /// <summary>
        /// Returns default value for specific key.
        /// </summary>
        protected override object GetDefValue(int key)
        {
            // Defaults: opacity 100 (opaque), Normal blend, flatness -1 as unset, RGB colour space
            // and butt line caps.
            object value = null;
            switch (key)
            {
                case OpacityKey:
                    value = OpacityValue;
                    break;
                case TransparencyModeKey:
                    value = TransparencyModeValue;
                    break;
                case FlatnessToleranceKey:
                    value = FlatnessToleranceValue;
                    break;
                case ColorSpaceKey:
                    value = ColorSpaceValue;
                    break;
                case LineCapStyleKey:
                    value = LineCapStyleValue;
                    break;
                default:
                    value = base.GetDefValue(key);
                    break;
            }
            return value;
        }

        /// <summary>
        /// Writes format attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer) 
        {
            if( writer == null )
            {
                throw new ArgumentNullException("writer");
            }

            base.WriteXmlAttributes( writer );

            // Only explicitly set keys are written, so reading back yields the same defaults from
            // GetDefValue.
            if( HasKey( OpacityKey ) )
                writer.WriteValue( "Opacity", Opacity );

            if( HasKey( TransparencyModeKey ) )
                writer.WriteValue( "TransparencyMode", TransparencyMode );

            if( HasKey( FlatnessToleranceKey ) )
                writer.WriteValue( "FlatnessTolerance", FlatnessTolerance );

            if( HasKey( LineCapStyleKey ) )
                writer.WriteValue( "LineCapStyle", LineCapStyle );

            if( HasKey( ColorSpaceKey ) )
                writer.WriteValue( "ColorSpace", ColorSpace );
        }
        /// <summary>
        /// Reads format attributes.
        /// </summary>
        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            if( reader == null )
            {
                throw new ArgumentNullException("reader");
            }

            base.ReadXmlAttributes( reader );

            if( reader.HasAttribute( "Opacity" ) )
                Opacity = reader.ReadInt( "Opacity" );

            // Flatness is read as an int to match the integer property, even though it is a
            // device-pixel tolerance.
            if( reader.HasAttribute( "FlatnessTolerance" ) )
                FlatnessTolerance = reader.ReadInt( "FlatnessTolerance" );

            if( reader.HasAttribute( "TransparencyMode" ) )
                TransparencyMode = (BlendMode)reader.ReadEnum( "TransparencyMode", typeof( BlendMode ) );

            if( reader.HasAttribute( "ColorSpace" ) )
                ColorSpace = (ColorSpace)reader.ReadEnum( "ColorSpace", typeof( ColorSpace ) );

            if( reader.HasAttribute( "LineCapStyle" ) )
                LineCapStyle = (LineCapStyle)reader.ReadEnum( "LineCapStyle", typeof( LineCapStyle ) );
        }

        #endregion
        #region Fields

        /// <summary>
        /// Status: READ/WRITE.
        /// <para>View ISO 32000-1:2008 8.2.</para>		
        /// </summary>
        private const int OpacityKey = 100;
												
        /// <summary>
        /// Status: READ/WRITE.
        /// <para>View ISO 32000-1:2008 8.2.</para>		
        /// </summary>
        private const int TransparencyModeKey = 101;
												
        /// <summary>
        /// Status: READ/WRITE.
        /// <para>View Chapter 10.6.2 Flatness Tolerance.</para>		
        /// </summary>
        private const int FlatnessToleranceKey = 102;
						
        /// <summary>
        /// Status: READ/WRITE.
        /// View ISO 32000-1:2008 8.6.3.
        /// </summary>
        private const int ColorSpaceKey = 103;

        /// <summary>
        /// Status: READ/WRITE.
        /// View ISO 32000-1:2008 8.4.3.3.
        /// </summary>
        private const int LineCapStyleKey = 104;

        private const int OpacityValue = 100;

        private const BlendMode TransparencyModeValue = BlendMode.Normal;

        private const int FlatnessToleranceValue = -1;

        private const ColorSpace ColorSpaceValue = ColorSpace.RGB;

        private const LineCapStyle LineCapStyleValue = LineCapStyle.ButtCap;
        #endregion

        #region PDF Properties

        /// <summary>
        /// Gets or sets value that represents type of line caps.
        /// </summary>
        public LineCapStyle LineCapStyle
        {
            get
            {
                return (LineCapStyle)base[LineCapStyleKey];
            }
            set
            {
                base[LineCapStyleKey] = value;
            }
        }

        /// <summary>
        /// Gets or sets value that represents color space for current object.
        /// </summary>
        public ColorSpace ColorSpace
        {
            get
            {
                return (ColorSpace)base[ColorSpaceKey];
            }
            set 
            { 
                base[ColorSpaceKey] = value; 
            }
        }
        /// <summary>
        /// it affects the faithfulness with which PDF shall render curves. 
        /// </summary>
        /// <remarks>
        /// The value specifies the maximum error tolerance, measured in output device pixels.
        /// </remarks>
        public int FlatnessTolerance
        {
            get
            {
                return (int)base[FlatnessToleranceKey];
            }
            set 
            { 
                base[FlatnessToleranceKey] = value; 
            }
        }

        /// <summary>
        /// Gets or sets value that represents opacity of element..
        /// </summary>
        /// <value>
        /// (0-100) element is opaque, (100-…) element is transparent
        /// </value>
        public int Opacity
        {
            get
            {
                return (int)base[OpacityKey];
            }
            set
            {
                base[OpacityKey] = value;
            }
        }

        /// <summary>
        /// Gets or sets value that represents transparency mode of element.
        /// </summary>
        public BlendMode TransparencyMode
        {
            get
            {
                return (BlendMode)base[TransparencyModeKey];
            }
            set
            {
                base[TransparencyModeKey] = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFShapeFormat"/> class.
        /// </summary>
        public PDFShapeFormat() 
			: base()
		{
		}

        #endregion
	}
}
