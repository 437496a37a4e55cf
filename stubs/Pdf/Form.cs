// Stand-in for outside code that this project cannot have (the PDF engine's form), written from
// its callers: AcroForm fields and radio groups placed on pages, or drawn flat as their
// appearance when flattened.
using System;
using System.Collections;
using System.Drawing;
using iTextSharp.text.pdf;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf
{
    public enum PDFFormFieldType
    {
        TextBox,
        CheckBox,
        ComboBox,
        ListBox,
        Button
    }

    /// <summary>
    /// What a field and its widget show.
    /// </summary>
    public abstract class PDFFieldBase
    {
        private const int SortFlag = 1 << 19;
        private const int CommitOnSelChangeFlag = 1 << 26;
        public string Name;
        public string ToolTip;
        public bool ReadOnly;
        public bool Flatten;
        public bool HasStyle;
        public PDFColor BackColor;
        public PDFColor ForeColor;
        public PDFColor BorderColor;
        /// <summary>Solid, dashed, beveled, inset or underline (0-4).</summary>
        public int BorderStyle;

        /// <summary>
        /// Sets the style and the flags every field has on iText's field.
        /// </summary>
        internal void Apply(BaseField field, PDFWriteContext c)
        {
            if (HasStyle)
            {
                if (!BackColor.IsEmpty) field.BackgroundColor = c.ToBaseColor(BackColor);
                if (!BorderColor.IsEmpty) field.BorderColor = c.ToBaseColor(BorderColor);
                if (!ForeColor.IsEmpty) field.TextColor = c.ToBaseColor(ForeColor);
                field.BorderStyle = BorderStyle;
            }
            if (ReadOnly)
                field.Options |= BaseField.READ_ONLY;
        }

        internal void ApplyTo(PdfFormField field)
        {
            if (ToolTip != null)
                field.UserName = ToolTip;
        }

        internal static int ChoiceFlags(bool sorted, bool commitOnSelChange)
        {
            return (sorted ? SortFlag : 0) | (commitOnSelChange ? CommitOnSelChangeFlag : 0);
        }
    }

    /// <summary>
    /// A text box, check box, combo box, list box or button.
    /// </summary>
    public class PDFFormField : PDFFieldBase
    {
        public PDFFormFieldType Type;
        public string Text;
        public bool MultiLine;
        public bool Password;
        public int MaxLength;
        public IPDFFont Font;
        public bool Checked;
        public string[] Items;
        public bool MultiSelect;
        public bool Sorted;
        public bool SpellCheck;
        public bool CommitOnSelChange;
        public bool Editable;
        public IPDFAction Action;

        public PDFFormField(PDFFormFieldType type)
        {
            Type = type;
        }

        /// <summary>
        /// Adds the field to the form, or draws its appearance on the page when flattened.
        /// </summary>
        internal void Write(PDFWriteContext c, RectangleF bounds)
        {
            iTextSharp.text.Rectangle rect = c.ToPdfRectangle(bounds);
            PdfFormField field;
            PdfTemplate appearance = null;
            if (Type == PDFFormFieldType.CheckBox)
            {
                RadioCheckField check = new RadioCheckField(c.Writer, rect, Name, "Yes");
                Apply(check, c);
                check.Checked = Checked;
                field = check.CheckField;
                appearance = check.GetAppearance(false, Checked);
            }
            else if (Type == PDFFormFieldType.Button)
            {
                PushbuttonField button = new PushbuttonField(c.Writer, rect, Name);
                Apply(button, c);
                button.Text = Text;
                SetFont(button);
                field = button.Field;
            }
            else
            {
                TextField text = new TextField(c.Writer, rect, Name);
                Apply(text, c);
                SetFont(text);
                if (Type == PDFFormFieldType.TextBox)
                {
                    text.Text = Text;
                    text.MaxCharacterLength = MaxLength;
                    if (MultiLine) text.Options |= BaseField.MULTILINE;
                    if (Password) text.Options |= BaseField.PASSWORD;
                }
                else
                {
                    text.Choices = Items;
                    if (Items != null && Items.Length > 0)
                        text.ChoiceSelection = 0;
                    if (Editable) text.Options |= BaseField.EDIT;
                    if (!SpellCheck) text.Options |= BaseField.DO_NOT_SPELL_CHECK;
                }
                field = Type == PDFFormFieldType.TextBox ? text.GetTextField() : Type == PDFFormFieldType.ComboBox ? text.GetComboField() : text.GetListField();
                if (Type != PDFFormFieldType.TextBox)
                    field.SetFieldFlags(ChoiceFlags(Sorted, CommitOnSelChange) | (MultiSelect ? PdfFormField.FF_MULTISELECT : 0));
            }
            if (!Flatten)
            {
                if (Action != null)
                    field.Action = ((PDFGeneralAction)Action).ToPdfAction(c.Writer);
                ApplyTo(field);
                c.Writer.AddAnnotation(field);
                return;
            }
            // Flattened: the field's own look (a choice box's with its items), or the check box's
            // in its state, is drawn in the PDF's own coordinates.
            if (appearance == null)
            {
                foreach (PdfTemplate normal in field.Templates.Keys)
                    appearance = normal;
            }
            c.Content.ConcatCtm(1, 0, 0, -1, 0, c.Height);
            c.Content.AddTemplate(appearance, rect.Left, rect.Bottom);
        }

        private void SetFont(BaseField field)
        {
            if (Font == null)
                return;
            PDFFont font = PDFFontWrapper.GetPDFFont(Font);
            field.Font = font.BaseFont;
            field.FontSize = font.Size;
        }
    }

    public interface IPDFRadioGroup
    {
        PDFAcroForm Form { get; }
        PDFFieldBase Field { get; }
        void AddButton(IPDFPage page, RectangleF bounds, string value, bool isChecked);
    }

    /// <summary>
    /// One radio field whose buttons may stand on several pages.
    /// </summary>
    public class PDFRadioField : PDFFieldBase, IPDFRadioGroup
    {
        private PDFAcroForm m_form;
        private ArrayList m_buttons = new ArrayList();

        public PDFRadioField(PDFAcroForm form)
        {
            m_form = form;
        }

        public PDFAcroForm Form
        {
            get { return m_form; }
        }

        public PDFFieldBase Field
        {
            get { return this; }
        }

        /// <summary>
        /// Adds a button; the group is written on its first page, or, flattened, each button is
        /// drawn on its own page.
        /// </summary>
        public void AddButton(IPDFPage page, RectangleF bounds, string value, bool isChecked)
        {
            object[] button = new object[] { page, bounds, value, isChecked };
            m_buttons.Add(button);
            if (Flatten)
            {
                page.Graphics.Add(delegate(PDFWriteContext c)
                {
                    iTextSharp.text.Rectangle rect = c.ToPdfRectangle(bounds);
                    RadioCheckField radio = CreateButton(c, rect, value, isChecked);
                    c.Content.ConcatCtm(1, 0, 0, -1, 0, c.Height);
                    c.Content.AddTemplate(radio.GetAppearance(true, isChecked), rect.Left, rect.Bottom);
                });
            }
            else if (m_buttons.Count == 1)
            {
                page.Graphics.Add(new PDFContentWriter(WriteGroup));
            }
        }

        private RadioCheckField CreateButton(PDFWriteContext c, iTextSharp.text.Rectangle rect, string value, bool isChecked)
        {
            RadioCheckField radio = new RadioCheckField(c.Writer, rect, Name, value);
            radio.CheckType = RadioCheckField.TYPE_CIRCLE;
            Apply(radio, c);
            radio.Checked = isChecked;
            return radio;
        }

        private void WriteGroup(PDFWriteContext c)
        {
            PdfFormField group = null;
            foreach (object[] button in m_buttons)
            {
                PDFPage page = (PDFPage)button[0];
                PDFWriteContext inner = c.For(null, page.ActualSize.Height);
                RadioCheckField radio = CreateButton(inner, inner.ToPdfRectangle((RectangleF)button[1]), (string)button[2], (bool)button[3]);
                if (group == null)
                {
                    group = radio.GetRadioGroup(true, false);
                    ApplyTo(group);
                }
                PdfFormField kid = radio.RadioField;
                if (page.Number != c.PageNumber)
                    kid.PlaceInPage = page.Number;
                group.AddKid(kid);
                if ((bool)button[3])
                    group.Put(PdfName.V, new PdfName((string)button[2]));
            }
            c.Writer.AddAnnotation(group);
        }
    }

    /// <summary>
    /// The document's form.
    /// </summary>
    public class PDFAcroForm
    {
        private ArrayList m_signatures = new ArrayList();

        /// <summary>
        /// Gets the signatures the saved document is signed with, one after another.
        /// </summary>
        public IList Signatures
        {
            get { return m_signatures; }
        }

        /// <summary>
        /// Puts the signature field on the page; the document is signed in it when saved.
        /// </summary>
        public void AddSignature(IPDFPage page, RectangleF bounds, PDFSignatureField signature)
        {
            m_signatures.Add(signature);
            page.Graphics.Add(delegate(PDFWriteContext c)
            {
                signature.Write(c, bounds);
            });
        }

        public IPDFRadioGroup CreateRadioGroup(IPDFPage page)
        {
            return new PDFRadioField(this);
        }

        /// <summary>
        /// Puts the field on the page in the bounds (top-left page coordinates).
        /// </summary>
        public void AddField(IPDFPage page, RectangleF bounds, PDFFormField field)
        {
            page.Graphics.Add(delegate(PDFWriteContext c)
            {
                field.Write(c, bounds);
            });
        }
    }
}
