/*
 * Checks text layout and page setup in saved documents by reading them back with iText. PdfText
 * gives each text run's matrix and text per page. The layout test checks that line positions stay
 * inside the margins and that no characters are lost across lines and pages. The other tests check
 * page breaks, per-section page setup and the rejection of bad file names.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using Syncfusion.DLS;
using Xunit;

namespace Syncfusion.Pdf.DLS.Tests
{
    public class TextDocumentTests
    {
        private static string Sentence(int i)
        {
            // Each sentence is longer than one line and ends with a space, so joining them gives
            // exactly the text expected back.
            return "Paragraph " + i + " tells a story long enough to need more than one line on the page. ";
        }

        [Fact]
        public void TextFlowsWithinTheMarginsOntoAsManyPagesAsItNeeds()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFSection section = doc.AddSection();
            StringBuilder expected = new StringBuilder();
            for (int i = 0; i < 40; i++)
            {
                section.AddParagraph().AppendText(Sentence(i));
                expected.Append(Sentence(i));
            }
            string path = Path.GetTempFileName();
            doc.Save(path);

            PdfReader reader = new PdfReader(path);
            // Forty such paragraphs cannot fit on one page, so at least two pages are expected.
            Assert.True(reader.NumberOfPages >= 2);
            StringBuilder text = new StringBuilder();
            for (int page = 1; page <= reader.NumberOfPages; page++)
            {
                // Every page keeps the default size of 595 by 842 points.
                Assert.Equal(595, reader.GetPageSize(page).Width);
                Assert.Equal(842, reader.GetPageSize(page).Height);
                foreach (KeyValuePair<float[], string> run in PdfText.Runs(reader, page))
                {
                    // Each line starts at the left margin and stands within the top and bottom
                    // margins (the text matrix is in top-left coordinates).
                    Assert.Equal(72, run.Key[4]);
                    // The vertical position must lie between the top and bottom margins, 72 to 770
                    // here.
                    Assert.InRange(run.Key[5], 72, 842 - 72);
                    text.Append(run.Value);
                }
                // Several runs on a page show that text was broken into lines rather than set as
                // one run.
                Assert.True(PdfText.Runs(reader, page).Count > 1);
            }
            // Joining the runs must give back the input exactly, so wrapping neither drops nor
            // adds characters, spaces included.
            Assert.Equal(expected.ToString(), text.ToString());
        }

        [Fact]
        public void PageBreakAndSectionsStartNewPagesOfTheirOwnSetup()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFSection first = doc.AddSection();
            IPDFParagraph paragraph = first.AddParagraph();
            paragraph.AppendText("before");
            // A page break inside one paragraph splits its text: "before" stays on page 1 and
            // "after" starts page 2. The second section then starts page 3.
            paragraph.AppendParagraphItem(ParagraphItemType.PageBreak);
            paragraph.AppendText("after");
            IPDFSection second = doc.AddSection();
            second.PageSetup.PageSize = new System.Drawing.SizeF(420, 595);
            // Landscape swaps the given 420 by 595 size, so page 3 is expected to be 595 wide and
            // 420 tall.
            second.PageSetup.Orientation = Syncfusion.DLS.PageOrientation.Landscape;
            second.PageSetup.Margins.Left = 30;
            second.PageSetup.Margins.Top = 40;
            second.AddParagraph().AppendText("wide");
            MemoryStream stream = new MemoryStream();
            doc.Save(stream);

            PdfReader reader = new PdfReader(stream.ToArray());
            Assert.Equal(3, reader.NumberOfPages);
            Assert.Equal("before", PdfText.Text(reader, 1));
            Assert.Equal("after", PdfText.Text(reader, 2));
            Assert.Equal(595, reader.GetPageSize(3).Width);
            Assert.Equal(420, reader.GetPageSize(3).Height);
            float[] matrix = PdfText.Runs(reader, 3)[0].Key;
            Assert.Equal(30, matrix[4]);
            // The first line's baseline sits just below the 40-point top margin, within one line
            // height of it.
            Assert.True(matrix[5] > 40 && matrix[5] < 60);
            Assert.Equal("wide", PdfText.Text(reader, 3));
        }

        [Fact]
        public void SaveRejectsNullAndEmptyNames()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            Assert.Throws<System.ArgumentNullException>(delegate { doc.Save((string)null); });
            // Assert.Throws needs the exact type, so an empty name must raise plain
            // ArgumentException rather than its null subclass.
            Assert.Throws<System.ArgumentException>(delegate { doc.Save(""); });
        }
    }
}
