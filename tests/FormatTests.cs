/*
 * Checks how character and paragraph formats end up in a saved PDF: which font dictionaries are
 * written and shared, which text-state and colour operators appear, how justified lines are
 * spread, how styles and missing fonts resolve, which fonts form fields draw with, and what page
 * fields show. Each test builds a fresh document and saves it into memory through Save. It then
 * inspects either the font resources gathered by Fonts or the content text from PdfText. Save and
 * Fonts are internal, so the navigation tests reuse them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using Syncfusion.DLS;
using Xunit;

namespace Syncfusion.Pdf.DLS.Tests
{
    public class FormatTests
    {
        /// <summary>
        /// Paths to DejaVu font files, used where a font is given as a file rather than as an
        /// installed family.
        /// </summary>
        private const string DejaVu = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
        private const string Serif = "/usr/share/fonts/truetype/dejavu/DejaVuSerif.ttf";

        /// <summary>
        /// ToArray returns every byte written, whatever the stream's position after Save, so the
        /// reader always gets the whole file.
        /// </summary>
        internal static PdfReader Save(PDFLogicDocument doc)
        {
            MemoryStream stream = new MemoryStream();
            doc.Save(stream);
            return new PdfReader(stream.ToArray());
        }

        /// <summary>
        /// The fonts of the first page's resources, by base font name.
        /// </summary>
        internal static Dictionary<string, PdfDictionary> Fonts(PdfReader reader)
        {
            Dictionary<string, PdfDictionary> fonts = new Dictionary<string, PdfDictionary>();
            // Fonts are read from page 1 only, so fonts used only on later pages or in form
            // appearances are not collected.
            PdfDictionary resources = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font);
            foreach (PdfName key in resources.Keys)
            {
                // Resource entries are normally indirect references, so GetPdfObject resolves each
                // to the font dictionary itself.
                PdfDictionary font = (PdfDictionary)PdfReader.GetPdfObject(resources.Get(key));
                string name = font.GetAsName(PdfName.Basefont).ToString().TrimStart('/');
                // An embedded subset's base name carries a tag and a plus, so everything up to the
                // plus is dropped: "ABCDEF+DejaVuSans" becomes "DejaVuSans". Two fonts that share
                // a name after this collapse into one entry, and the one read last wins.
                fonts[name.Contains("+") ? name.Substring(name.IndexOf('+') + 1) : name] = font;
            }
            return fonts;
        }

        /// <summary>
        /// Writes one range per way of choosing a font and checks the font type of each. A standard
        /// family comes out as Type1, and an installed font without embedding as TrueType with no
        /// FontFile2. Embedded, file and Unicode fonts come out as Type0, and the CJK face carries
        /// its UniGB-UCS2-H CMap.
        /// </summary>
        [Fact]
        public void EachKindOfFontIsWrittenAsAsked()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            p.AppendText("standard").CharacterFormat.SetFont(FontBaseFamily.Helvetica, 10);
            p.AppendText("installed").CharacterFormat.SetFont(new Font("DejaVu Sans Mono", 10));
            p.AppendText("embedded").CharacterFormat.SetFont(new Font("DejaVu Serif", 10, FontStyle.Bold), true);
            p.AppendText("file").CharacterFormat.SetFont(DejaVu, 10);
            p.AppendText("\u4e2d\u6587").CharacterFormat.SetFont(CJKFontFace.STSongLight, 10);
            IPDFTextRange unicode = p.AppendText("\u0416\u0437");
            // Only a family name is set here. The test expects RecognizeUnicode to write DejaVu
            // Sans as a Type0 font with Identity-H encoding, which addresses glyphs by two-byte
            // codes so the Cyrillic text can be shown.
            unicode.CharacterFormat.RecognizeUnicode = true;
            unicode.CharacterFormat.FontName = "DejaVu Sans";

            Dictionary<string, PdfDictionary> fonts = Fonts(Save(doc));
            Assert.Equal(PdfName.Type1, fonts["Helvetica"].GetAsName(PdfName.Subtype));
            Assert.Equal(PdfName.Truetype, fonts["DejaVuSansMono"].GetAsName(PdfName.Subtype));
            Assert.Null(fonts["DejaVuSansMono"].GetAsDict(PdfName.Fontdescriptor).Get(PdfName.Fontfile2));
            // The bold style is expected to pick the face whose base name ends in -Bold.
            Assert.Equal(PdfName.Type0, fonts["DejaVuSerif-Bold"].GetAsName(PdfName.Subtype));
            Assert.Equal(PdfName.Type0, fonts["DejaVuSans"].GetAsName(PdfName.Subtype));
            Assert.Equal("/Identity-H", fonts["DejaVuSans"].GetAsName(PdfName.Encoding).ToString());
            // Matched by prefix because the CJK base name carries the CMap suffix, as
            // "STSong-Light-UniGB-UCS2-H" in the field test shows.
            Assert.Equal("/UniGB-UCS2-H", fonts.First(k => k.Key.StartsWith("STSong-Light")).Value.GetAsName(PdfName.Encoding).ToString());
        }

        /// <summary>
        /// Sets each text-state property on one range and looks for its content operator. Red
        /// becomes the fill colour 1 0 0 rg and stroke render mode becomes 1 Tr. Horizontal scaling
        /// of 80 percent becomes 80 Tz, and word spacing, character spacing, rise and leading
        /// become Tw, Tc, Ts and TL.
        /// </summary>
        [Fact]
        public void TextStateAndColoursReachTheContent()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            PDFCharacterFormat f = p.AppendText("state").CharacterFormat;
            f.SetFont(FontBaseFamily.Helvetica, 10);
            f.RenderMode = RenderMode.Stroke;
            f.HorizontalScaling = 80;
            f.WordSpace = 3;
            f.CharacterSpacing = 1.5f;
            f.Position = 2;
            f.TextLeading = 14;
            f.TextColor = Color.Red;
            // Opacity is given in percent: 40 is expected to become the ExtGState fill alpha ca of
            // 0.4.
            f.Opacity = 40;
            f.TransparencyMode = Syncfusion.Pdf.Shared.BlendMode.Multiply;
            PDFCharacterFormat lines = p.AppendText("lines").CharacterFormat;
            lines.Bold = true;
            lines.UnderlineStyle = UnderlineStyle.Single;
            lines.Strikeout = true;

            PdfReader reader = Save(doc);
            string content = PdfText.Content(reader, 1);
            foreach (string op in new string[] { "1 0 0 rg", "1 Tr", "80 Tz", "3 Tw", "1.5 Tc", "2 Ts", "14 TL" })
                Assert.Contains(op, content);
            PdfDictionary gs = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Extgstate);
            // Only one graphics state is expected on the page, so its first key is taken.
            PdfDictionary state = gs.GetAsDict(gs.Keys.First());
            Assert.Equal(0.4f, state.GetAsNumber(new PdfName("ca")).FloatValue);
            Assert.Equal(new PdfName("Multiply"), state.GetAsName(PdfName.Bm));
            // Underline and strikeout are two drawn lines after the text.
            int lineStrokes = content.Split(new string[] { " l\nS" }, StringSplitOptions.None).Length - 1;
            // Each stroked line ends with an "l" lineto followed by "S" on the next line.
            // Splitting on that pair gives one more piece than there are strokes, so 2 means one
            // underline and one strikeout.
            Assert.Equal(2, lineStrokes);
            // The "lines" range sets Bold but no font. The keys are joined into one string so the
            // check becomes a substring search for the DejaVuSerif-Bold face.
            Assert.Contains("DejaVuSerif-Bold", string.Join(" ", Fonts(reader).Keys.ToArray()));
        }

        /// <summary>
        /// Two 12 pt Helvetica ranges wrap into three justified lines. The end of each line's words
        /// is rebuilt from the content stream: the first two lines must reach about 523 points, and
        /// the last line, which is not stretched, stops well short.
        /// </summary>
        [Fact]
        public void JustifiedLinesAreStretchedToTheMargins()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            p.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Justify;
            p.AppendText("Justified text fills each line but the last from the left margin to the right margin of the page. So it needs two lines at least, and ").CharacterFormat.SetFont(FontBaseFamily.Helvetica, 12);
            p.AppendText("a second range joins the line too, and then it goes on and on for one more line.").CharacterFormat.SetFont(FontBaseFamily.Helvetica, 12);
            // Where each line's words end: its last run's place, the words' width and the word
            // spacing of the spaces between them.
            BaseFont helvetica = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
            // Keyed by each run's y, so runs on one line share a key and the run written last sets
            // that line's end; the sorted keys give the lines in order of y.
            SortedDictionary<float, float> ends = new SortedDictionary<float, float>();
            // Matches a Tm placing a run, optionally preceded by a Tw word-spacing operator, and
            // captures the word spacing, x, y and shown string; the 1 0 0 -1 matrix flips the y
            // axis.
            foreach (Match m in Regex.Matches(PdfText.Content(Save(doc), 1), @"(?:([-\d.]+) Tw\n)?1 0 0 -1 ([-\d.]+) ([-\d.]+) Tm\n\((.*?)\)Tj"))
            {
                // Trailing spaces are trimmed since they lie past the visible end; with no Tw
                // before the run, the spacing counts as 0.
                string words = m.Groups[4].Value.TrimEnd(' ');
                float wordSpace = m.Groups[1].Success ? float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
                // End = x + words' width at 12 pt + spacing times the gaps between words. For
                // example, a run at x 72 with 440 points of words and 3 gaps of 3.67 ends at 72 +
                // 440 + 11.01 = 523.01.
                ends[float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture)] = float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) + helvetica.GetWidthPoint(words, 12) + wordSpace * (words.Split(' ').Length - 1);
            }
            // Three distinct y values, so the text must wrap to exactly three lines.
            Assert.Equal(3, ends.Count);
            Assert.InRange(ends.Values.ElementAt(0), 522.9f, 523.1f);
            Assert.InRange(ends.Values.ElementAt(1), 522.9f, 523.1f);
            Assert.True(ends.Values.ElementAt(2) < 500);
        }

        [Fact]
        public void EqualFormatsShareOneFont()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            p.AppendText("one ").CharacterFormat.SetFont(new Font("DejaVu Sans", 10));
            p.AppendText("two ").CharacterFormat.SetFont(new Font("DejaVu Sans", 10));
            p.AppendText("three ").CharacterFormat.SetFont(FontBaseFamily.Helvetica, 10);
            p.AppendText("four").CharacterFormat.SetFont(FontBaseFamily.Helvetica, 10);
            PdfReader reader = Save(doc);
            // Two pairs of ranges with equal fonts should give two /Font entries on the page, one
            // per distinct font, not four.
            Assert.Equal(2, reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font).Size);
        }

        /// <summary>
        /// Ranges that differ only by weight, or by file versus installed font, must each get their
        /// own font. Where SetFont is called twice, the later call is expected to win: "file" ends
        /// as DejaVu Serif from the file and "installed" as DejaVu Sans Mono.
        /// </summary>
        [Fact]
        public void FontsOfAnotherWeightOrFileAreNotShared()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            p.AppendText("bold ").CharacterFormat.SetFont(new Font("DejaVu Sans", 10, FontStyle.Bold), true);
            p.AppendText("regular ").CharacterFormat.SetFont(new Font("DejaVu Sans", 10), true);
            // A font file set after an installed font, and an installed font after a file.
            PDFCharacterFormat file = p.AppendText("file ").CharacterFormat;
            file.SetFont(new Font("DejaVu Sans", 10), true);
            file.SetFont(Serif, 10);
            PDFCharacterFormat installed = p.AppendText("installed").CharacterFormat;
            installed.SetFont(Serif, 10);
            installed.SetFont(new Font("DejaVu Sans Mono", 10), true);

            Dictionary<string, PdfDictionary> fonts = Fonts(Save(doc));
            Assert.Contains("DejaVuSans-Bold", fonts.Keys);
            Assert.Contains("DejaVuSans", fonts.Keys);
            Assert.Contains("DejaVuSerif", fonts.Keys);
            Assert.Contains("DejaVuSansMono", fonts.Keys);
        }

        /// <summary>
        /// Ranges that set nothing take the Heading style's 20 pt Helvetica and blue, while a range
        /// with its own colour keeps it. Green (0, 128, 0) is written as 0.50196, which is 128/255
        /// rounded to five places.
        /// </summary>
        [Fact]
        public void ParagraphStyleFormatsTextThatSetsNothing()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraphStyle style = doc.AddParagraphStyle("Heading");
            style.CharacterFormat.SetFont(FontBaseFamily.Helvetica, 20);
            style.CharacterFormat.TextColor = Color.Blue;
            IPDFParagraph p = doc.AddSection().AddParagraph();
            p.StyleName = "Heading";
            p.AppendText("styled ");
            p.AppendText("own").CharacterFormat.TextColor = Color.Green;

            string content = PdfText.Content(Save(doc), 1);
            Assert.Contains("/F1 20 Tf", content);
            Assert.Contains("0 0 1 rg", content);
            Assert.Contains("0 0.50196 0 rg", content);
        }

        /// <summary>
        /// With no handler, an unknown family is expected to fall back to a DejaVu Sans substitute.
        /// With a MissingFont handler, the handler is told the requested size, and the font it
        /// returns replaces the missing one, leaving Helvetica as the only font.
        /// </summary>
        [Fact]
        public void MissingFamilyAsksTheHandlerOrTakesTheSubstitute()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            doc.AddSection().AddParagraph().AppendText("missing").CharacterFormat.FontName = "No Such Family";
            Assert.Contains("DejaVuSans", Fonts(Save(doc)).Keys.First());

            MissingFontEventArgs asked = null;
            doc = new PDFLogicDocument();
            IPDFTextRange range = doc.AddSection().AddParagraph().AppendText("missing");
            range.CharacterFormat.FontName = "No Such Family";
            range.CharacterFormat.FontSize = 9;
            // The arguments are kept so the requested size can be checked after Save has raised
            // the event.
            doc.MissingFont += delegate(object sender, MissingFontEventArgs args)
            {
                asked = args;
                args.Font = PDFLogicDocument.CreatePDFFont(FontBaseFamily.Helvetica);
            };
            Assert.Equal("Helvetica", Fonts(Save(doc)).Keys.Single());
            Assert.Equal(9, asked.FontSize);
        }

        /// <summary>
        /// Builds one font by each CreatePDFFont overload and gives each to its own text box named
        /// f0 to f4. It then reads each widget's normal appearance back to see which font that
        /// field draws with.
        /// </summary>
        [Fact]
        public void CreatedFontsAreUsedByFields()
        {
            IPDFFont[] fonts = new IPDFFont[]
            {
                PDFLogicDocument.CreatePDFFont(DejaVu),
                PDFLogicDocument.CreatePDFFont(new Font("DejaVu Sans Mono", 9)),
                PDFLogicDocument.CreatePDFFont(new Font("DejaVu Serif", 9), true),
                PDFLogicDocument.CreatePDFFont(FontBaseFamily.Helvetica),
                PDFLogicDocument.CreatePDFFont(CJKFontFace.STSongLight)
            };
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            for (int i = 0; i < fonts.Length; i++)
            {
                PDFTextBox box = doc.Form.CreateTextBox(p, new SizeF(60, 20), "text");
                box.Name = "f" + i;
                box.Font = fonts[i];
            }
            // Each field's appearance is drawn in its font: the file and the embedded one as
            // Unicode (Type0), the installed one as TrueType.
            string[] expected = new string[] { "DejaVuSans Type0", "DejaVuSansMono TrueType", "DejaVuSerif Type0", "Helvetica Type1", "STSong-Light-UniGB-UCS2-H Type0" };
            AcroFields fields = Save(doc).AcroFields;
            for (int i = 0; i < fonts.Length; i++)
            {
                // GetMerged(0) joins the field with its first widget, so /AP can be read from one
                // dictionary.
                PdfDictionary widget = fields.GetFieldItem("f" + i).GetMerged(0);
                // /AP /N is the normal appearance, usually an indirect stream, hence GetPdfObject.
                PdfDictionary appearance = (PdfDictionary)PdfReader.GetPdfObject(widget.GetAsDict(PdfName.Ap).Get(PdfName.N));
                PdfDictionary resources = appearance.GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font);
                PdfDictionary font = (PdfDictionary)PdfReader.GetPdfObject(resources.Get(resources.Keys.First()));
                string name = font.GetAsName(PdfName.Basefont).ToString();
                // With no plus, IndexOf gives -1 and Substring(0) keeps the whole name, after
                // which TrimStart drops the slash. So "/Helvetica" with /Type1 gives "Helvetica
                // Type1", and "/ABCDEF+DejaVuSans" with /Type0 gives "DejaVuSans Type0".
                Assert.Equal(expected[i], name.Substring(name.IndexOf('+') + 1).TrimStart('/') + " " + font.GetAsName(PdfName.Subtype).ToString().TrimStart('/'));
            }
            // The cast selects the file-path overload, which must reject null with
            // ArgumentNullException.
            Assert.Throws<ArgumentNullException>(delegate { PDFLogicDocument.CreatePDFFont((string)null); });
        }

        /// <summary>
        /// Two paragraphs each end with a page break, so the document has three pages and the count
        /// field shows 3 on each, while the number field shows the page's own number.
        /// </summary>
        [Fact]
        public void PageFieldsShowTheNumberAndCount()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFSection section = doc.AddSection();
            for (int i = 0; i < 2; i++)
            {
                IPDFParagraph p = section.AddParagraph();
                p.AppendText("Page ");
                ((IField)p.AppendText("#")).FieldType = DLSFieldType.PageNumber;
                p.AppendText("literal");
                p.AppendText(" of ");
                ((IField)p.AppendText("#")).FieldType = DLSFieldType.PageCount;
                p.AppendText("literal");
                p.AppendParagraphItem(ParagraphItemType.PageBreak);
            }
            PdfReader reader = Save(doc);
            Assert.Equal("Page 1 of 3", PdfText.Text(reader, 1));
            Assert.Equal("Page 2 of 3", PdfText.Text(reader, 2));
        }
    }
}
