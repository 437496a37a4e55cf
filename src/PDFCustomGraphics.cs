/*
 * Draws the laid-out document through the engine's graphics and turns form fields, comments,
 * attachments and signatures into engine fields and annotations. Layout measures text with a
 * PDFGraphics of its own, because no page exists yet; drawing goes through m_graphics, which
 * UpdatePageGraphics points at the inner document's last page and which the PDFGraphics setter can
 * point elsewhere. Every field and annotation method places its item on m_page, so
 * UpdatePageGraphics must run once a page is added and before anything is drawn on it. Form fields
 * share one path: CreateFormField copies the common settings and style, each Draw method adds its
 * own, and AddField places the field at the widget's laid-out bounds.
 */
using System;
using System.Drawing;

using Syncfusion.DLS;
using Syncfusion.Layouting;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Draws the laid-out document onto the inner document's pages (or onto a template) through
    /// the engine's graphics.
    /// </summary>
    public class PDFCustomGraphics : CustomGraphics
    {
        #region Fields
        /// <summary>
        /// The logical document being drawn.
        /// </summary>
        private PDFLogicDocument m_document;

        /// <summary>
        /// The graphics drawn on.
        /// </summary>
        private IPDFGraphics m_graphics;

        /// <summary>
        /// The page drawn on; null while drawing into a template.
        /// </summary>
        private IPDFPage m_page;

        /// <summary>
        /// Measures text when no page is there yet (during layout).
        /// </summary>
        private PDFGraphics m_measure = new PDFGraphics();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the logical document.
        /// </summary>
        internal PDFLogicDocument Document
        {
            get
            {
                return m_document;
            }
        }

        /// <summary>
        /// Gets or sets the engine graphics drawn on.
        /// </summary>
        internal IPDFGraphics PDFGraphics
        {
            get
            {
                return m_graphics;
            }
            set
            {
                m_graphics = value;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFCustomGraphics"/> class.
        /// </summary>
        /// <param name="document">The document.</param>
        public PDFCustomGraphics(PDFLogicDocument document)
        {
            // A null document fails here rather than at the first draw, since every drawing and
            // form method reaches the inner document through it.
            if (document == null)
                throw new ArgumentNullException("document");
            m_document = document;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Points the graphics at the inner document's last page.
        /// </summary>
        internal void UpdatePageGraphics()
        {
            // LastPage is read at call time, so this must follow the inner document adding a page;
            // m_page and m_graphics stay on that page until the next call.
            m_page = m_document.InnerDocument.LastPage;
            m_graphics = m_page.Graphics;
        }

        /// <summary>
        /// Turns the logical action into the engine's action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>The engine's action.</returns>
        internal IPDFAction SetAction(PDFAction action)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            // The engine creates an action of the same kind and only the value is copied across,
            // so the logical action is left as it was and can serve other fields.
            IPDFAction result = m_document.InnerDocument.CreatePDFAction(action.ActionType);
            result.Value = action.Value;
            return result;
        }

        public override SizeF MeasureString(string text, TextRange range)
        {
            // The range must be a PDFTextRange, since its engine font and graphic state are read
            // from it.
            PDFTextRange pdfRange = range as PDFTextRange;
            // Uses m_measure rather than m_graphics, so layout can size text before
            // UpdatePageGraphics has set a page.
            return m_measure.MeasureString(text, pdfRange.PDFFont, pdfRange.GraphicState);
        }

        public override void DrawString(string text, TextRange range, RectangleF bounds)
        {
            PDFTextRange pdfRange = range as PDFTextRange;
            // The range keeps the page and rectangle it was drawn at; while drawing into a
            // template m_page is null.
            pdfRange.LayoutPage = m_page;
            pdfRange.LayoutBounds = bounds;
            m_graphics.DrawString(text, pdfRange.PDFFont, pdfRange.GraphicState, bounds);
        }

        public override void DrawPicture(Picture picture, RectangleF bounds)
        {
            PDFPicture pdfPicture = picture as PDFPicture;
            // StylesConvertor builds the graphic state for this picture and document; the mask
            // image travels beside the image.
            IPDFGraphicState state = StylesConvertor.ConvertStyle(pdfPicture, m_document);
            m_graphics.DrawImage(pdfPicture.Image, pdfPicture.MaskImage, state, bounds);
        }

        public override void DrawShape(Shape shape, RectangleF bounds)
        {
            IPDFGraphicState state = StylesConvertor.ConvertStyle(shape, m_document);
            // Ellipse and Line have their own cases; every other shape type falls back to a
            // rectangle filling the bounds.
            switch (shape.ShapeType)
            {
                case ShapeType.Ellipse:
                    m_graphics.DrawEllipse(state, bounds);
                    break;
                case ShapeType.Line:
                    // A line runs from the top-left to the bottom-right corner of its bounds;
                    // bounds at (10, 20) of size 30 by 40 give a line from (10, 20) to (40, 60).
                    m_graphics.DrawLine(state, bounds.Location, new PointF(bounds.Right, bounds.Bottom));
                    break;
                default:
                    m_graphics.DrawRectangle(state, bounds);
                    break;
            }
            // The text takes its colour from its character format, so it has a state of its own.
            TextShape textShape = shape as TextShape;
            // The text is drawn after the outline, so it lies on top of it inside the same bounds.
            if (textShape != null)
            {
                PDFCharacterFormat format = textShape.CharacterFormat as PDFCharacterFormat;
                m_graphics.DrawString(textShape.Text, format.PDFFont, StylesConvertor.ConvertStyle(textShape, m_document), bounds);
            }
        }

        public override void DrawLine(PointF start, PointF end)
        {
            // A fresh graphic state from the inner document is used, so no style of the logical
            // document applies to this line.
            m_graphics.DrawLine(m_document.InnerDocument.CreateGraphicState(), start, end);
        }

        internal void DrawTextBox(PDFTextBox field, LayoutedWidget ltWidget)
        {
            PDFFormField formField = CreateFormField(field, PDFFormFieldType.TextBox);
            // The caption becomes the text box's initial text.
            formField.Text = field.Caption;
            formField.MultiLine = field.MultiLine;
            formField.Password = field.Password;
            formField.MaxLength = field.MaxLength;
            formField.Font = field.Font;
            AddField(formField, ltWidget);
        }

        internal void DrawCheckBoxRange(PDFCheckBox field, LayoutedWidget ltWidget)
        {
            PDFFormField formField = CreateFormField(field, PDFFormFieldType.CheckBox);
            formField.Checked = field.Checked;
            AddField(formField, ltWidget);
        }

        internal void DrawComboBox(PDFComboBox field, LayoutedWidget ltWidget)
        {
            // Common settings come from CreateFormField and list settings from CreateChoiceField;
            // only the combo box adds Editable.
            PDFFormField formField = CreateChoiceField(field, PDFFormFieldType.ComboBox);
            formField.Editable = field.Editable;
            AddField(formField, ltWidget);
        }

        internal void DrawListBox(PDFListBox field, LayoutedWidget ltWidget)
        {
            // A list box needs nothing beyond the choice settings.
            AddField(CreateChoiceField(field, PDFFormFieldType.ListBox), ltWidget);
        }

        internal void DrawButtonRange(PDFButton field, LayoutedWidget ltWidget)
        {
            PDFFormField formField = CreateFormField(field, PDFFormFieldType.Button);
            formField.Text = field.Caption;
            formField.Font = field.Font;
            AddField(formField, ltWidget);
        }

        internal void DrawRadioButton(PDFRadioButton button, LayoutedWidget ltWidget)
        {
            PDFRadioGroup group = button.Group;
            // The group's first page creates the engine's group; its buttons may follow on others.
            group.Page = m_page;
            // The group's settings are copied onto the engine group's field for every button
            // drawn, so it keeps the group's values however many buttons follow.
            PDFFieldBase field = group.PDFGroup.Field;
            field.Name = group.Name;
            field.ToolTip = group.ToolTip;
            field.ReadOnly = group.ReadOnly;
            field.Flatten = group.Flatten;
            SetStyle(field, group.CreateStyle, group.BackColor, group.ForeColor, group.BorderColor, group.BorderStyle);
            // Each button is added on the current page at its own widget bounds, with its own name
            // and checked state.
            group.PDFGroup.AddButton(m_page, ltWidget.Bounds, button.Name, button.Checked);
        }

        /// <summary>
        /// Makes the engine's field with what every field has.
        /// </summary>
        private PDFFormField CreateFormField(PDFField field, PDFFormFieldType type)
        {
            PDFFormField formField = new PDFFormField(type);
            formField.Name = field.Name;
            formField.ToolTip = field.ToolTip;
            formField.ReadOnly = field.ReadOnly;
            formField.Flatten = field.Flatten;
            // An Activate action is optional; without one the engine field gets no action.
            if (field.Actions.Activate != null)
                formField.Action = SetAction(field.Actions.Activate);
            // Style is set last, after name, flags and action, with CreateStyle deciding whether
            // the engine field has a style at all.
            SetStyle(formField, field.CreateStyle, field.BackColor, field.ForeColor, field.BorderColor, field.BorderStyle);
            return formField;
        }

        private PDFFormField CreateChoiceField(PDFChoiceBox field, PDFFormFieldType type)
        {
            PDFFormField formField = CreateFormField(field, type);
            formField.Items = field.Items;
            formField.MultiSelect = field.MultiSelect;
            formField.Sorted = field.Sorted;
            formField.SpellCheck = field.SpellCheck;
            formField.CommitOnSelChange = field.CommitOnSelChange;
            formField.Font = field.Font;
            return formField;
        }

        private static void SetStyle(PDFFieldBase field, bool createStyle, PDFColor backColor, PDFColor foreColor, PDFColor borderColor, BorderStyle borderStyle)
        {
            field.HasStyle = createStyle;
            field.BackColor = backColor;
            field.ForeColor = foreColor;
            field.BorderColor = borderColor;
            // The enum is passed by position: Solid gives 0, Dashed 1 and Underline 4.
            field.BorderStyle = (int)borderStyle;
        }

        private void AddField(PDFFormField field, LayoutedWidget ltWidget)
        {
            // The field lands on m_page at the widget's bounds, so the current page must be the
            // one the widget was laid out on.
            m_document.InnerDocument.Form.AddField(m_page, ltWidget.Bounds, field);
        }

        internal void DrawComment(PDFComment comment, LayoutedWidget ltWidget)
        {
            PDFTextAnnotation annotation = new PDFTextAnnotation();
            annotation.Bounds = ltWidget.Bounds;
            annotation.Text = comment.Text;
            annotation.Color = comment.Color;
            annotation.Icon = comment.IconType;
            annotation.Open = comment.Open;
            // The annotation is added to the current page; nothing is added to the form.
            annotation.AddTo(m_page);
        }

        internal void DrawAttachment(PDFFileAttachment attachment, LayoutedWidget ltWidget)
        {
            // The data is read once and serves either annotation kind.
            byte[] data = attachment.GetAttachmentData();
            PDFAnnotation annotation;
            // Only SoundFile yields a sound annotation; DefaultFile, and any other value, yields a
            // file annotation using the default settings' icon.
            if (attachment.AttachmentType == AttachmentType.SoundFile)
            {
                PDFSoundAnnotation sound = new PDFSoundAnnotation();
                sound.Data = data;
                sound.Rate = attachment.SoundSettings.Rate;
                sound.Bits = attachment.SoundSettings.Bits;
                sound.Channels = attachment.SoundSettings.Channels;
                sound.Encoding = attachment.SoundSettings.Encoding;
                sound.Icon = attachment.SoundSettings.IconType;
                annotation = sound;
            }
            else
            {
                PDFFileAnnotation file = new PDFFileAnnotation();
                file.Data = data;
                file.FileName = attachment.FileName;
                file.Icon = attachment.DefaultSettings.IconType;
                annotation = file;
            }
            // Bounds, colour and page are set after the branch because both kinds share them.
            annotation.Bounds = ltWidget.Bounds;
            annotation.Color = attachment.IconColor;
            annotation.AddTo(m_page);
        }

        internal void DrawSignature(PDFDigitalSignature signature, LayoutedWidget ltWidget)
        {
            PDFSignatureField field = new PDFSignatureField();
            // The field name is generated by the inner document, since the logical signature
            // supplies none here.
            field.Name = m_document.InnerDocument.GenerateName();
            field.Certificate = signature.Certificate as PDFCertificate;
            field.Reason = signature.Reason;
            field.Location = signature.Location;
            field.ContactInfo = signature.ContactInfo;
            field.Flags = signature.VisualEffects;
            // The three appearance templates are sized to the widget with their origin at zero, so
            // content drawn into them uses coordinates local to the signature box.
            field.Normal = new PDFTemplate(PointF.Empty, ltWidget.Bounds.Size);
            field.Rollover = new PDFTemplate(PointF.Empty, ltWidget.Bounds.Size);
            field.Down = new PDFTemplate(PointF.Empty, ltWidget.Bounds.Size);
            // The signature's appearance objects receive the same template objects the field
            // holds, so both refer to one set of templates.
            signature.Normal.Template = field.Normal;
            signature.Rollover.Template = field.Rollover;
            signature.Down.Template = field.Down;
            // The signature field is added to the form on the current page at the widget's bounds.
            m_document.InnerDocument.Form.AddSignature(m_page, ltWidget.Bounds, field);
        }
        #endregion
    }
}
