/*
 * Checks how pictures, tables and shapes reach the page content of a saved document. A picture
 * becomes an image XObject that gets either an ExtGState for opacity and blend or a soft mask. A
 * table becomes a bordered grid whose row moves whole to a new page when it does not fit. A shape
 * becomes path operators with its colours, dashes, caps, gradient and style. Each test saves with
 * FormatTests.Save and inspects either the page resources through iText or the content stream
 * through PdfText.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using Syncfusion.DLS;
using Xunit;

namespace Syncfusion.Pdf.DLS.Tests
{
    public class ContentTests
    {
        /// <summary>
        /// An 8 x 4 bitmap filled with one colour; its size shows up in the image's Width and in
        /// the placement matrix.
        /// </summary>
        private static Bitmap Picture(Color color)
        {
            Bitmap bitmap = new Bitmap(8, 4, PixelFormat.Format24bppRgb);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        /// <summary>
        /// Gets the first entry of one resource kind on page 1, following its indirect reference;
        /// tests call it where that kind holds the single entry they want.
        /// </summary>
        private static PdfDictionary Resource(PdfReader reader, PdfName kind)
        {
            PdfDictionary resources = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(kind);
            return (PdfDictionary)PdfReader.GetPdfObject(resources.Get(resources.Keys.First()));
        }

        [Fact]
        public void PicturesAreDrawnTransparentOrMasked()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            IPDFPicture picture = p.AppendPicture(Picture(Color.Red));
            // Opacity 50 with a blend mode goes into an ExtGState as fill alpha ca 0.5 and Bm
            // Screen, and the image gets no soft mask.
            picture.Opacity = 50;
            picture.TransparencyMode = Syncfusion.Pdf.Shared.BlendMode.Screen;
            PdfReader reader = FormatTests.Save(doc);
            PdfDictionary image = Resource(reader, PdfName.Xobject);
            Assert.Equal(PdfName.Image, image.GetAsName(PdfName.Subtype));
            Assert.Equal(8, image.GetAsNumber(PdfName.Width).IntValue);
            Assert.Null(image.Get(PdfName.Smask));
            PdfDictionary state = Resource(reader, PdfName.Extgstate);
            Assert.Equal(0.5f, state.GetAsNumber(new PdfName("ca")).FloatValue);
            Assert.Equal(new PdfName("Screen"), state.GetAsName(PdfName.Bm));
            // Drawn at the left margin, at its size.
            Assert.Contains("8 0 0 -4 72 76 cm", PdfText.Content(reader, 1));

            // The same document is saved again: at full opacity with a mask picture, the mask
            // becomes an SMask and no ExtGState is written at all.
            picture.Opacity = 100;
            picture.MaskImage = Picture(Color.Gray);
            reader = FormatTests.Save(doc);
            PdfDictionary xobjects = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            // Which key holds the picture is not fixed, so the test passes when any XObject
            // carries an SMask.
            Assert.Contains(xobjects.Keys, k => ((PdfDictionary)PdfReader.GetPdfObject(xobjects.Get(k))).Get(PdfName.Smask) != null);
            Assert.Null(reader.GetPageN(1).GetAsDict(PdfName.Resources).Get(PdfName.Extgstate));
        }

        [Fact]
        public void TablesAreGridsWithEachCellsText()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFTable table = doc.AddSection().AddParagraph().AppendTable();
            table.AddColumn();
            table.AddColumn();
            // Fills a 2 x 2 grid in reading order, each cell's text naming its row and column.
            for (int r = 0; r < 2; r++)
            {
                PDFTableRow row = table.AddRow();
                for (int c = 0; c < 2; c++)
                    ((IPDFParagraph)row.Cells[c].AddParagraph()).AppendText("r" + r + "c" + c);
            }

            PdfReader reader = FormatTests.Save(doc);
            List<KeyValuePair<float[], string>> runs = PdfText.Runs(reader, 1);
            // The runs come back row by row, left to right.
            Assert.Equal(new string[] { "r0c0", "r0c1", "r1c0", "r1c1" }, runs.Select(r => r.Value).ToArray());
            // Two columns across the 451pt between the margins; the second row below the first.
            Assert.Equal(74, runs[0].Key[4]);
            // Text sits 2pt inside each cell: 72 + 2 = 74 for the first column, and 74 + 451 / 2 =
            // 299.5 for the second.
            Assert.Equal(74 + 451 / 2f, runs[1].Key[4]);
            // The third run, in row two, has a greater y than the first, and a greater y is lower
            // on the page here.
            Assert.True(runs[2].Key[5] > runs[0].Key[5]);
            // Four borders a cell.
            Assert.Equal(16, PdfText.Content(reader, 1).Split(new string[] { " l\nS" }, System.StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void RowThatDoesNotFitMovesToTheNextPage()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFSection section = doc.AddSection();
            // Room for one line of text above the row, and for the row on a page of its own.
            section.PageSetup.Margins.Bottom = 842 - 72 - 40;
            section.AddParagraph().AppendText("above");
            IPDFTable table = section.AddParagraph().AppendTable();
            PDFTableRow row = table.AddRow();
            IPDFParagraph cell = (IPDFParagraph)row.Cells[0].AddParagraph();
            cell.AppendText("first");
            // Two runs in one paragraph plus a second paragraph make the row taller than the space
            // left under "above" with the bottom margin at 842 - 72 - 40 = 730pt.
            cell.AppendText("second");
            ((IPDFParagraph)row.Cells[0].AddParagraph()).AppendText("third");

            PdfReader reader = FormatTests.Save(doc);
            Assert.Equal(2, reader.NumberOfPages);
            // The whole row moves, so page 2 holds all three texts, the first paragraph's runs
            // joined, and page 1 keeps only "above".
            Assert.Equal("firstsecondthird", PdfText.Text(reader, 2));
            Assert.Equal("above", PdfText.Text(reader, 1));
        }

        [Fact]
        public void ShapesAreDrawnWithTheirFormats()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            // Asking the paragraph for a Shape item gives a canvas, cast to PDFCanvas for AddShape
            // and AddTextShape.
            PDFCanvas canvas = (PDFCanvas)doc.AddSection().AddParagraph().AppendParagraphItem(ParagraphItemType.Shape);
            canvas.Size = new SizeF(200, 100);
            PDFShapeFormat dashed = (PDFShapeFormat)canvas.AddShape(ShapeType.Rectangle, new RectangleF(10, 10, 50, 20)).ShapeFormat;
            dashed.Fill.Color = Color.Yellow;
            dashed.Line.LineColor = Color.Blue;
            dashed.Line.LineWidth = 2;
            dashed.Line.DashStyle = Syncfusion.DLS.DashStyle.Dash;
            dashed.LineCapStyle = LineCapStyle.RoundCap;
            // Opacity 30 on a shape becomes stroke alpha CA 0.3 in an ExtGState, together with Bm
            // Darken.
            dashed.Opacity = 30;
            dashed.TransparencyMode = Syncfusion.Pdf.Shared.BlendMode.Darken;
            Shape ellipse = canvas.AddShape(ShapeType.Ellipse, new RectangleF(100, 10, 40, 40));
            PDFShapeFormat gradient = (PDFShapeFormat)ellipse.ShapeFormat;
            gradient.Fill.GradientFill = true;
            gradient.Fill.GradientColorStart = Color.Red;
            gradient.Fill.GradientColorEnd = Color.Blue;
            gradient.Line.NoLine = true;
            // The translation is written as 1 0 0 1 5 0 cm ahead of the ellipse.
            ellipse.Transform.Translate(5, 0);
            IPDFShapeStyle style = (IPDFShapeStyle)doc.AddShapeStyle("Green");
            style.ShapeFormat.Fill.NoFill = true;
            style.ShapeFormat.Line.LineColor = Color.Green;
            TextShape text = canvas.AddTextShape("label", new RectangleF(10, 50, 80, 20));
            // The text shape takes its empty fill and green line from the named style.
            text.StyleName = "Green";

            PdfReader reader = FormatTests.Save(doc);
            string content = PdfText.Content(reader, 1);
            // The canvas sits at the margins, so shape coordinates shift by 72 on both axes: (10,
            // 10) becomes 82 82, and (10, 50) becomes 82 122 below.
            Assert.Contains("82 82 50 20 re", content);
            // The 2pt dashed line is expected as dashes of 6 and gaps of 2, and the round cap as
            // line cap 1.
            Assert.Contains("[6 2] 0 d", content);
            Assert.Contains("1 J", content);
            Assert.Contains("0 0 1 RG", content);
            Assert.Contains("1 1 0 rg", content);
            // B both fills and strokes the yellow-filled, blue-lined rectangle.
            Assert.Contains("B\n", content);
            Assert.Contains("1 0 0 1 5 0 cm", content);
            // The gradient ellipse is painted with a shading through sh.
            Assert.Contains(" sh", content);
            // The styled text shape's frame is only stroked, S, because the style sets NoFill.
            Assert.Contains("82 122 80 20 re\nS", content);
            // Color.Green is 0 128 0, and 128 / 255 gives 0.50196.
            Assert.Contains("0 0.50196 0 RG", content);
            Assert.Contains("(label)Tj", content);
            PdfDictionary state = Resource(reader, PdfName.Extgstate);
            Assert.Equal(0.3f, state.GetAsNumber(new PdfName("CA")).FloatValue);
            Assert.Equal(new PdfName("Darken"), state.GetAsName(PdfName.Bm));
            PdfDictionary shading = Resource(reader, PdfName.Shading);
            // ShadingType 2 is an axial shading, which carries the two-colour gradient.
            Assert.Equal(2, shading.GetAsNumber(PdfName.Shadingtype).IntValue);
        }
    }
}
