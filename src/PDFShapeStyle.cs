using Syncfusion.Pdf.Implementation;
using Syncfusion.DLS;
using Syncfusion.Pdf.Implementation.XmpMetadata;

namespace Syncfusion.Pdf.DLS
{
    #region PDFShapeStyle
	/// <summary>
	/// Represents a style of the drawable graphical object.
	/// </summary>
	public class PDFShapeStyle : ShapeStyle, IPDFShapeStyle
	{
		#region Properties

		/// <summary>
		/// Gets <see cref="ShapeFormat"/> of the base shape.
		/// </summary>
		public new PDFShapeFormat ShapeFormat
		{
			get
			{
				// Null when the base format is not a PDFShapeFormat.
				return base.ShapeFormat as PDFShapeFormat;
			}
		}

		/// <summary>
		/// Gets the base shape format.
		/// </summary>
		Syncfusion.DLS.ShapeFormat IShapeStyle.ShapeFormat
		{
			get
			{
				// The explicit interface member returns the base format without casting, so
				// callers through IShapeStyle always get a value.
				return base.ShapeFormat;
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new instance of <see cref="PDFShapeStyle"/> class.
		/// </summary>
		public PDFShapeStyle(IDocument doc)
			: base(doc)
		{
		} 
		#endregion
	} 
	#endregion
}
