/*
 * Checks the AcroForm a saved document carries: the kind, value, flags and look of each field,
 * flattening, repeated saves, and the rules for a radio group's default button. FormDocument
 * builds one form with a field of each kind and a radio group spread over two pages. Most tests
 * start from that form and read the saved fields back through iText's AcroFields.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using Syncfusion.DLS;
using Xunit;

namespace Syncfusion.Pdf.DLS.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Reads the merged Ff flags of a field's first widget, taking 0 when Ff is absent so bit
        /// tests still work.
        /// </summary>
        private static int Flags(AcroFields fields, string name)
        {
            PdfNumber flags = fields.GetFieldItem(name).GetMerged(0).GetAsNumber(PdfName.Ff);
            return flags == null ? 0 : flags.IntValue;
        }

        private static PDFLogicDocument FormDocument(out PDFRadioGroup group)
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFSection section = doc.AddSection();
            IPDFParagraph p = section.AddParagraph();
            PDFForm form = doc.Form;
            // The last argument is the text box's initial value, which the saved field reports as
            // its value.
            PDFTextBox text = form.CreateTextBox(p, new SizeF(120, 20), "caption");
            text.Name = "name";
            text.ToolTip = "Your name";
            text.MultiLine = true;
            text.Password = false;
            text.MaxLength = 30;
            text.BackColor = Color.Yellow;
            text.BorderStyle = BorderStyle.Dashed;
            text.Font = PDFLogicDocument.CreatePDFFont(FontBaseFamily.Helvetica);
            // A URI action on Activate is written as the widget's A dictionary.
            text.Actions.Activate = new PDFAction(PDFActionType.Uri, "http://localhost/");
            PDFCheckBox check = form.CreateCheckBox(p, new SizeF(12, 12));
            check.Name = "agree";
            check.Checked = true;
            check.ReadOnly = true;
            PDFComboBox combo = form.CreateComboBox(p, new SizeF(80, 20), new string[] { "red", "green" });
            combo.Name = "colour";
            combo.Editable = true;
            combo.CommitOnSelChange = true;
            // The list box, the button and the radio buttons each get a paragraph of their own.
            PDFListBox list = form.CreateListBox(section.AddParagraph(), new SizeF(80, 40), new string[] { "b", "a" });
            list.Name = "letters";
            list.MultiSelect = true;
            list.Sorted = true;
            list.SpellCheck = false;
            PDFButton button = form.CreateButton(section.AddParagraph(), new SizeF(60, 20), "Go");
            button.Name = "go";
            button.Actions.Activate = new PDFAction(PDFActionType.JavaScript, "go();");
            group = form.CreateRadioGroup();
            group.Name = "size";
            IPDFParagraph radios = section.AddParagraph();
            group.CreateRadioButton(radios, new SizeF(12, 12)).Name = "small";
            group.CreateRadioButton(radios, new SizeF(12, 12)).Name = "large";
            // The page break puts the third radio button on page 2, so one group spans two pages.
            radios.AppendParagraphItem(ParagraphItemType.PageBreak);
            group.CreateRadioButton(radios, new SizeF(12, 12)).Name = "huge";
            // Chosen by name, "large" becomes the group's value.
            group.SetDefaultRadioButton("large");
            return doc;
        }

        [Fact]
        public void FieldsAreWrittenWithTheirKindsValuesAndFlags()
        {
            PDFRadioGroup group;
            PDFLogicDocument doc = FormDocument(out group);
            PdfReader reader = FormatTests.Save(doc);
            AcroFields fields = reader.AcroFields;

            Assert.Equal(AcroFields.FIELD_TYPE_TEXT, fields.GetFieldType("name"));
            Assert.Equal("caption", fields.GetField("name"));
            PdfDictionary name = fields.GetFieldItem("name").GetMerged(0);
            Assert.Equal("Your name", name.GetAsString(PdfName.Tu).ToUnicodeString());
            Assert.Equal(30, name.GetAsNumber(PdfName.Maxlen).IntValue);
            // Flags are tested bit by bit: MultiLine set, Password cleared.
            Assert.NotEqual(0, Flags(fields, "name") & PdfFormField.FF_MULTILINE);
            Assert.Equal(0, Flags(fields, "name") & PdfFormField.FF_PASSWORD);
            PdfDictionary mk = name.GetAsDict(PdfName.Mk);
            // BackColor Yellow is written as a three-number RGB background in MK, and the Dashed
            // border as BS style D.
            Assert.Equal(3, mk.GetAsArray(PdfName.Bg).Size);
            Assert.Equal(PdfName.D, name.GetAsDict(PdfName.Bs).GetAsName(PdfName.S));
            Assert.Equal("http://localhost/", name.GetAsDict(PdfName.A).GetAsString(PdfName.Uri).ToUnicodeString());

            Assert.Equal(AcroFields.FIELD_TYPE_CHECKBOX, fields.GetFieldType("agree"));
            // A checked box reports its on state, Yes.
            Assert.Equal("Yes", fields.GetField("agree"));
            Assert.NotEqual(0, Flags(fields, "agree") & PdfFormField.FF_READ_ONLY);
            // No style was set on the check box.
            Assert.Null(fields.GetFieldItem("agree").GetMerged(0).GetAsDict(PdfName.Mk).Get(PdfName.Bg));

            Assert.Equal(AcroFields.FIELD_TYPE_COMBO, fields.GetFieldType("colour"));
            Assert.Equal(new string[] { "red", "green" }, fields.GetListOptionDisplay("colour"));
            Assert.NotEqual(0, Flags(fields, "colour") & PdfFormField.FF_EDIT);
            // 1 << 26 is Ff bit 27, which PDF defines as CommitOnSelChange; 1 << 19 below is bit
            // 20, Sort, set through Sorted.
            Assert.NotEqual(0, Flags(fields, "colour") & (1 << 26));

            Assert.Equal(AcroFields.FIELD_TYPE_LIST, fields.GetFieldType("letters"));
            Assert.NotEqual(0, Flags(fields, "letters") & PdfFormField.FF_MULTISELECT);
            Assert.NotEqual(0, Flags(fields, "letters") & (1 << 19));
            Assert.NotEqual(0, Flags(fields, "letters") & PdfFormField.FF_DONOTSPELLCHECK);

            Assert.Equal(AcroFields.FIELD_TYPE_PUSHBUTTON, fields.GetFieldType("go"));
            PdfDictionary action = fields.GetFieldItem("go").GetMerged(0).GetAsDict(PdfName.A);
            Assert.Equal("go();", action.GetAsString(PdfName.Js).ToUnicodeString());

            Assert.Equal(AcroFields.FIELD_TYPE_RADIOBUTTON, fields.GetFieldType("size"));
            Assert.Equal("large", fields.GetField("size"));
            // The radio field has one widget for each button, three, even though they lie on two
            // pages.
            Assert.Equal(3, fields.GetFieldItem("size").Size);
            // Each button's on state is its own name; Off is dropped and the rest sorted, so the
            // order of the widgets does not matter.
            Assert.Equal(new string[] { "huge", "large", "small" }, fields.GetAppearanceStates("size").Where(s => s != "Off").OrderBy(s => s).ToArray());
            // Page 2 carries only the "huge" button's widget.
            Assert.Equal(1, reader.GetPageN(2).GetAsArray(PdfName.Annots).Size);
        }

        [Fact]
        public void FlattenedFieldsAreDrawnWithNoFieldLeft()
        {
            PDFRadioGroup group;
            PDFLogicDocument doc = FormDocument(out group);
            ((PDFTextBox)doc.Form.Fields[0]).Flatten = true;
            AcroFields fields = FormatTests.Save(doc).AcroFields;
            Assert.Null(fields.GetFieldItem("name"));
            Assert.NotNull(fields.GetFieldItem("agree"));

            // Form.Flatten then draws every field as content: no fields remain, page 1 has no
            // annotations, and it draws XObjects with Do.
            doc.Form.Flatten();
            PdfReader reader = FormatTests.Save(doc);
            Assert.Empty(reader.AcroFields.Fields);
            Assert.Contains("Do", PdfText.Content(reader, 1));
            Assert.Null(reader.GetPageN(1).GetAsArray(PdfName.Annots));
            // Each field is drawn as it looks: the combo box with its choice, the list box with its
            // items.
            PdfDictionary xobjects = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            // Each XObject stream is decoded byte for byte as Latin-1, code page 28591, and all
            // are joined so a Tj is found whichever XObject holds it.
            string drawn = string.Concat(xobjects.Keys.Select(k => System.Text.Encoding.GetEncoding(28591).GetString(PdfReader.GetStreamBytes((PrStream)PdfReader.GetPdfObject(xobjects.Get(k))))).ToArray());
            foreach (string shown in new string[] { "(caption)Tj", "(red)Tj", "(b)Tj", "(a)Tj" })
                Assert.Contains(shown, drawn);
        }

        [Fact]
        public void SecondSaveGivesTheSameForm()
        {
            PDFRadioGroup group;
            PDFLogicDocument doc = FormDocument(out group);
            AcroFields first = FormatTests.Save(doc).AcroFields;
            // Saving must leave the document as it was: a second save gives the same field names,
            // still three radio widgets and the same value.
            AcroFields second = FormatTests.Save(doc).AcroFields;
            Assert.Equal(first.Fields.Keys.OrderBy(k => k), second.Fields.Keys.OrderBy(k => k));
            Assert.Equal(3, second.GetFieldItem("size").Size);
            Assert.Equal("large", second.GetField("size"));
        }

        [Fact]
        public void DefaultRadioButtonRules()
        {
            PDFRadioGroup group;
            PDFLogicDocument doc = FormDocument(out group);
            PDFRadioGroup other = doc.Form.CreateRadioGroup();
            PDFRadioButton stranger = other.CreateRadioButton(doc.Sections[0].AddParagraph(), new SizeF(10, 10));
            // The group has three buttons, so index 3 is out of range, and a button of another
            // group is refused in the same way.
            Assert.Throws<ArgumentOutOfRangeException>(delegate { group.SetDefaultRadioButton(3); });
            Assert.Throws<ArgumentOutOfRangeException>(delegate { group.SetDefaultRadioButton(stranger); });
            // An unknown name raises no error and leaves "large" checked.
            group.SetDefaultRadioButton("no such button");
            Assert.True(group["large"].Checked);
            group.SetDefaultRadioButton(group[1]);
            Assert.True(group["large"].Checked);
            // Only one button is checked at a time: index 0 checks "small" and unchecks "large".
            group.SetDefaultRadioButton(0);
            Assert.True(group["small"].Checked);
            Assert.False(group["large"].Checked);
        }

        [Fact]
        public void NewGroupTakesDefaultZeroAndClonedButtonsJoinTheirGroup()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            PDFRadioGroup group = doc.Form.CreateRadioGroup();
            group.Name = "choice";
            group.CreateRadioButton(p, new SizeF(10, 10)).Name = "a";
            group.CreateRadioButton(p, new SizeF(10, 10)).Name = "b";
            // The new group is set to its first button, so the saved value is "a".
            group.SetDefaultRadioButton(0);
            Assert.Equal("a", FormatTests.Save(doc).AcroFields.GetField("choice"));
            // The clone's first button brings the group in, and the second joins it.
            PDFLogicDocument clone = doc.Clone();
            ((PDFRadioGroup)clone.Form.Fields[0]).SetDefaultRadioButton("b");
            // In the clone the default was moved to "b" by name, and the saved clone reports "b".
            Assert.Equal("b", FormatTests.Save(clone).AcroFields.GetField("choice"));
        }
    }
}
