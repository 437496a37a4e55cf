/*
 * Checks that outline entries, the open action and page stamps are written where the document
 * model asks. Each test saves through FormatTests.Save and inspects the catalog, the outline or
 * page content with iText. Outline entries link to named bookmarks placed in the text, the open
 * action is read from the catalog, and three template areas are found as XObjects drawn in each
 * page's content.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using iTextSharp.text.pdf;
using Syncfusion.DLS;
using Xunit;

namespace Syncfusion.Pdf.DLS.Tests
{
    public class NavigationTests
    {
        /// <summary>
        /// Bookmark "intro" starts page 1, and "details" sits mid-line on page 2 after the break.
        /// The outline refers to both by name and adds an entry naming a bookmark that does not
        /// exist.
        /// </summary>
        [Fact]
        public void OutlineEntriesGoToTheirBookmarksAtTheirDepth()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph first = doc.AddSection().AddParagraph();
            first.AppendBookmark("intro");
            first.AppendText("Introduction");
            first.AppendParagraphItem(ParagraphItemType.PageBreak);
            first.AppendText("Some text ");
            Assert.Equal("details", first.AppendBookmark("details").Name);
            PDFBookmarkItem intro = doc.BookmarkTree.Add("Intro", "intro");
            intro.Children.Add("Details", "details");
            doc.BookmarkTree.Add("Nowhere", "unknown");

            PdfReader reader = FormatTests.Save(doc);
            IList<System.util.INullValueDictionary<string, object>> outline = SimpleBookmark.GetBookmark(reader);
            Assert.Equal(2, outline.Count);
            Assert.Equal("Intro", outline[0]["Title"]);
            // SimpleBookmark's form of the destination: page 1, an XYZ view at left 72 and top
            // 770, with zoom 0 keeping the viewer's zoom.
            Assert.Equal("1 XYZ 72 770 0", outline[0]["Page"]);
            System.util.INullValueDictionary<string, object> details = ((IList<System.util.INullValueDictionary<string, object>>)outline[0]["Kids"])[0];
            Assert.Equal("Details", details["Title"]);
            // Only the page and the leading digit of x are fixed, since the bookmark's x follows
            // the text before it.
            Assert.StartsWith("2 XYZ 1", (string)details["Page"]);
            Assert.Equal("Nowhere", outline[1]["Title"]);
            // An entry whose bookmark is unknown is still written, last in the outline, but with
            // neither /Dest nor an /A action.
            PdfDictionary nowhere = reader.Catalog.GetAsDict(PdfName.Outlines).GetAsDict(PdfName.Last);
            Assert.Null(nowhere.Get(PdfName.Dest));
            Assert.Null(nowhere.Get(PdfName.A));
        }

        /// <summary>
        /// The open action must land in the catalog's /OpenAction as a JavaScript action with the
        /// script in /JS. CreatePDFAction is only checked to return an action of the asked type.
        /// </summary>
        [Fact]
        public void OpenActionAndEngineActions()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            doc.AddSection().AddParagraph().AppendText("actions");
            doc.Actions.Open = new PDFAction(PDFActionType.JavaScript, "app.alert('hi');");
            Assert.Equal(PDFActionType.Uri, doc.CreatePDFAction(PDFActionType.Uri).ActionType);

            PdfDictionary action = FormatTests.Save(doc).Catalog.GetAsDict(PdfName.Openaction);
            Assert.Equal(PdfName.Javascript, action.GetAsName(PdfName.S));
            Assert.Equal("app.alert('hi');", action.GetAsString(PdfName.Js).ToUnicodeString());
        }

        private static string Content(PdfReader reader, int page)
        {
            return PdfText.Content(reader, page);
        }

        /// <summary>
        /// One area is placed over odd pages at a fixed rectangle, one under even pages aligned
        /// bottom right, and one docked at the bottom of every page. The test expects them as
        /// XObjects Xf1, Xf3 and Xf2, each drawn after a cm translation.
        /// </summary>
        [Fact]
        public void StampsGoOnTheirPagesOverOrUnderInTheirPlace()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            p.AppendText("one");
            p.AppendParagraphItem(ParagraphItemType.PageBreak);
            p.AppendText("two");
            PDFTemplateArea odd = doc.Areas.Add(new RectangleF(100, 50, 200, 30));
            odd.Even = false;
            odd.Canvas.AddTextShape("odd", new RectangleF(0, 0, 200, 30));
            PDFTemplateArea even = doc.Areas.Add(new SizeF(100, 20));
            even.Odd = false;
            even.Background = true;
            even.Alignment = AlignmentStyle.BottomRight;
            even.Canvas.AddShape(ShapeType.Rectangle, new RectangleF(0, 0, 100, 20));
            PDFTemplateArea docked = doc.Areas.Add(new SizeF(595, 40));
            docked.Dock = PDFDockStyle.Bottom;

            PdfReader reader = FormatTests.Save(doc);
            string one = Content(reader, 1);
            string two = Content(reader, 2);
            // Over the page: after its text, at the area's bounds (PDF's origin is bottom-left).
            Assert.Contains("1 0 0 1 100 762 cm /Xf1 Do", one);
            Assert.True(one.IndexOf("/Xf1 Do") > one.IndexOf("(one)Tj"));
            Assert.DoesNotContain("/Xf3 Do", one);
            // Under the page, bottom right.
            Assert.Contains("1 0 0 1 495 0 cm /Xf3 Do", two);
            Assert.True(two.IndexOf("/Xf3 Do") < two.IndexOf("(two)Tj"));
            Assert.DoesNotContain("/Xf1 Do", two);
            // Docked at the bottom of both pages.
            Assert.Contains("1 0 0 1 0 0 cm /Xf2 Do", one);
            Assert.Contains("1 0 0 1 0 0 cm /Xf2 Do", two);
            PdfDictionary xobjects = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            // The template is read from page 1's XObject resources to check that its own stream
            // shows the text shape.
            PrStream template = (PrStream)PdfReader.GetPdfObject(xobjects.Get(new PdfName("Xf1")));
            Assert.Contains("(odd)Tj", System.Text.Encoding.GetEncoding(28591).GetString(PdfReader.GetStreamBytes(template)));
        }
    }
}
