/*
 * Turns the formatting of text ranges, shapes, text shapes and pictures into a new PDF graphic
 * state, which the document's inner document creates for each call. Every public ConvertStyle
 * overload validates its arguments, starts from that fresh state and applies the mappers in a
 * fixed order. The text-shape overload runs the shape path first and then the character format. As
 * a result, the text color replaces the line color as ForeColor, and a character opacity other
 * than 100 replaces the shape's transparency. An opacity of exactly 100 creates no transparency
 * object.
 */
using System;
using System.Drawing;

using Syncfusion.Pdf;
using Syncfusion.Pdf.Implementation.Objects;
using Syncfusion.Pdf.Shared;
using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
	#region StylesConvertor

	/// <summary>
	/// Converts Word Style to PDF graphic state.
	/// </summary>
	internal class StylesConvertor
	{
		public static IPDFGraphicState ConvertStyle(PDFTextRange txtRange, PDFLogicDocument document)
		{
			// Verifying arguments.
			if (txtRange == null)
			{
				throw new ArgumentNullException("txtRange");
			}

			if (document == null)
			{
				throw new ArgumentNullException("document");
			}

			IPDFGraphicState state = CreateGraphicState(document);
			// Only Justify alignment is carried over; other alignments, or a range with no owning
			// paragraph, leave the state's default text alignment.
			if (txtRange.OwnerParagraph != null && txtRange.OwnerParagraph.ParagraphFormat.HorizontalAlignment == HorizontalAlignment.Justify)
			{
				state.TextAlignment = TextAlignment.Justify;
			}

			MapCharacterFormat(txtRange.CharacterFormat, state, document);
			return state;
		}

		public static IPDFGraphicState ConvertStyle(Shape shape, PDFLogicDocument document)
		{
			// Verifying arguments.
			if (shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			if (document == null)
			{
				throw new ArgumentNullException("document");
			}

			IPDFGraphicState state = CreateGraphicState(document);
			ApplyTransform(state, shape);
			MapShapeFormat(shape, state, document);
			return state;
		}

		public static IPDFGraphicState ConvertStyle(TextShape shape, PDFLogicDocument document)
		{
			// Verifying arguments.
			if (shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			if (document == null)
			{
				throw new ArgumentNullException("document");
			}

			// The cast selects the Shape overload; without it the call would resolve to this same
			// method and recurse.
			IPDFGraphicState state = ConvertStyle((Shape)shape, document);
			// A character format that is not a PDFCharacterFormat becomes null here and makes
			// MapCharacterFormat throw ArgumentNullException.
			MapCharacterFormat(shape.CharacterFormat as PDFCharacterFormat, state, document);
			return state;
		}

		public static IPDFGraphicState ConvertStyle(PDFPicture image, PDFLogicDocument document)
		{
			// Verifying arguments.
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}

			if (document == null)
			{
				throw new ArgumentNullException("document");
			}

			IPDFGraphicState state = CreateGraphicState(document);
			// Pictures get only transparency; no colors or transform are mapped for them.
			MapPictureFormat(image, state, document);
			return state;
		}

		private static void MapCharacterFormat(PDFCharacterFormat format, IPDFGraphicState state,
			PDFLogicDocument document)
		{
			if (format == null)
			{
				throw new ArgumentNullException("format");
			}

			if (state == null)
			{
				throw new ArgumentNullException("state");
			}

			if (document == null)
			{
				throw new ArgumentNullException("document");
			}

			// TextRise takes Position directly; this is the same Position that PDFTextRange turns
			// into layout margins for field ranges.
			state.ForeColor = format.TextColor;
			state.RenderMode = format.RenderMode;
			state.HorizontalScaling = format.HorizontalScaling;
			state.WordSpace = format.WordSpace;
			state.CharacterSpace = format.CharacterSpacing;
			state.TextRise = format.Position;
			state.TextLeading = format.TextLeading;

			// Opacity 100 leaves Transparency untouched; any other value, such as 50, creates a
			// transparency object using the format's transparency mode.
			if (format.Opacity != 100)
			{
				state.Transparency = document.InnerDocument.CreateTransparency(format.Opacity, format.TransparencyMode);
			}
		}

		private static IPDFGraphicState CreateGraphicState(PDFLogicDocument document)
		{
			// Verifying arguments.
			if (document == null)
			{
				throw new ArgumentNullException("document");
			}

			return document.InnerDocument.CreateGraphicState();
		}

		private static void ApplyTransform(IPDFGraphicState state, Shape shape)
		{
			// Verifying arguments.
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}

			if (shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			// Identity transforms are skipped; otherwise the shape's matrix is multiplied into the
			// state's existing transform matrix.
			if (!shape.Transform.IsIdentity)
			{
				PDFGraphicState gs = state as PDFGraphicState;
				gs.TransformMatrix.Matrix.Multiply(shape.Transform);
			}
		}

		private static void MapShapeFormat(Shape shape, IPDFGraphicState state,
			PDFLogicDocument document)
		{
			// Verifying arguments.
			if (shape == null)
			{
				throw new ArgumentNullException("shape");
			}

			if (state == null)
			{
				throw new ArgumentNullException("state");
			}

			if (document == null)
			{
				throw new ArgumentNullException("document");
			}

			PDFShapeFormat format = shape.ShapeFormat as PDFShapeFormat;

			// A shape whose format is not a PDFShapeFormat leaves the state as it was created.
			if (format != null)
			{
				// Set the fill property
				if (!format.Fill.NoFill)
				{
					// With a fill, the solid color is always set, and a gradient brush is added
					// when GradientFill is on; with NoFill, the back color is cleared to Empty.
					state.BackColor = format.Fill.Color;
					// Create Gradient brush.
					if (format.Fill.GradientFill)
					{
						state.Brush = document.InnerDocument.CreateGradientBrush(format.Fill.GradientColorStart, format.Fill.GradientColorEnd, format.Fill.GradientMode);
					}
				}
				else
				{
					state.BackColor = PDFColor.Empty;
				}

				// Set the line property
				if (!format.Line.NoLine)
				{
					// With a line, the color, width and cap style are set, and a dash pattern is
					// built from the dash style and line width only for non-solid dashes; with
					// NoLine, ForeColor is cleared to Empty.
					state.ForeColor = format.Line.LineColor;
					state.LineWidth = format.Line.LineWidth;
					if (format.Line.DashStyle != DashStyle.Solid)
					{
						state.Pattern = PDFDashPattern.CreateDashPattern(format.Line.DashStyle, format.Line.LineWidth);
					}
					state.LineCapStyle = format.LineCapStyle;
				}
				else
				{
					state.ForeColor = PDFColor.Empty;
				}

				if (format.Opacity != 100)
				{
					state.Transparency = document.InnerDocument.CreateTransparency(format.Opacity, format.TransparencyMode);
				}
			}
		}

		private static void MapPictureFormat(PDFPicture image, IPDFGraphicState state, PDFLogicDocument document)
		{
			// Verifying arguments.
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}

			if (state == null)
			{
				throw new ArgumentNullException("state");
			}

			if (document == null)
			{
				throw new ArgumentNullException("document");
			}

			if (image.Opacity != 100)
			{
				state.Transparency = document.InnerDocument.CreateTransparency(image.Opacity, image.TransparencyMode);
			}
		}
	}
	#endregion
}
