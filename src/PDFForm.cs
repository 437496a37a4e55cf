using System;
using System.Drawing;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents PDF form.
    /// </summary>
    public class PDFForm
    {
        #region Fields
        private Syncfusion.DLS.IDocument m_doc;
        private PDFRadioGroupCollection m_radioGroups;
        private PDFFieldCollection m_fields;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <value>The fields.</value>
        public PDFFieldCollection Fields
        {
            get { return this.m_fields; }
        }

        internal PDFRadioGroupCollection RadioGroups
        {
            get 
            {
                // The radio group collection is created on first access; the field collection is
                // created in the constructor.
                if (m_radioGroups == null)
                {
                    m_radioGroups = new PDFRadioGroupCollection(m_doc);
                }
                return m_radioGroups;
            }
        }
        #endregion

        public PDFForm(Syncfusion.DLS.IDocument doc)
        {
            if (doc == null)
                throw new ArgumentNullException("doc");
            m_doc = doc;
            m_fields = new PDFFieldCollection();
        }

        /// <summary>
        /// Creates the check box.
        /// </summary>
        /// <param name="paragraph">The paragraph.</param>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public PDFCheckBox CreateCheckBox(IPDFParagraph paragraph, SizeF size)
        {
            if (paragraph == null)
                throw new ArgumentNullException("paragraph");

            // Field constructors add themselves to this form's field list, so only the paragraph
            // insert is left here.
            PDFCheckBox box = new PDFCheckBox(m_doc);
            box.Size = size;
            (paragraph as PDFParagraph).AddItem(box);

            return box;
        }

        /// <summary>
        /// Creates the list box.
        /// </summary>
        /// <param name="paragraph">The paragraph.</param>
        /// <param name="size">The size.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
        public PDFListBox CreateListBox(IPDFParagraph paragraph, SizeF size, string[] items)
        {
            if (paragraph == null)
                throw new ArgumentNullException("paragraph");

            PDFListBox box = new PDFListBox(m_doc);

            // A null items array leaves the list box with no items rather than replacing them.
            if (items != null)
                box.Items = items;
            box.Size = size;

            (paragraph as PDFParagraph).AddItem(box);
            return box;
        }

        /// <summary>
        /// Creates the combo box.
        /// </summary>
        /// <param name="paragraph">The paragraph.</param>
        /// <param name="size">The size.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
        public PDFComboBox CreateComboBox(IPDFParagraph paragraph, SizeF size, string[] items)
        {
            if (paragraph == null)
                throw new ArgumentNullException("paragraph");

            PDFComboBox box = new PDFComboBox(m_doc);

            // A null items array leaves the combo box with no items rather than replacing them.
            if (items != null)
                box.Items = items;
            box.Size = size;

            (paragraph as PDFParagraph).AddItem(box);
            return box;
        }

        /// <summary>
        /// Creates the text box.
        /// </summary>
        /// <param name="paragraph">The paragraph.</param>
        /// <param name="size">The size.</param>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public PDFTextBox CreateTextBox(IPDFParagraph paragraph, SizeF size, string text)
        {
            if (paragraph == null)
                throw new ArgumentNullException("paragraph");

            PDFTextBox box = new PDFTextBox(m_doc);
            box.Caption = text;
            box.Size = size;

            (paragraph as PDFParagraph).AddItem(box);

            return box;
        }

        /// <summary>
        /// Creates the button.
        /// </summary>
        /// <param name="paragraph">The paragraph.</param>
        /// <param name="size">The size.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public PDFButton CreateButton(IPDFParagraph paragraph, SizeF size, string caption)
        {
            if (paragraph == null)
                throw new ArgumentNullException("paragraph");

            PDFButton box = new PDFButton(m_doc);
            box.Caption = caption;
            box.Size = size;

            (paragraph as PDFParagraph).AddItem(box);

            return box;
        }

        /// <summary>
        /// Creates the radio group.
        /// </summary>
        /// <returns></returns>
        public PDFRadioGroup CreateRadioGroup()
        {
            // The group is added to RadioGroups, which the radio button clone and XML restore look
            // up by name or index.
            PDFRadioGroup group = new PDFRadioGroup(m_doc);
            RadioGroups.Add(group);
            return group;
        }

        /// <summary>
        /// Flatten the fields in the PDF form
        /// </summary>
        public void Flatten()
        {
            // Each save starts a new inner document, so the form's fields are flattened instead.
            for (int i = 0, count = m_fields.Count; i < count; i++)
                m_fields[i].Flatten = true;
        }
    }
}
