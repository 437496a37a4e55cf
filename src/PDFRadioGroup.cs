/*
 * Groups PDF radio buttons under one form field, keeps them in an ordered list and tracks which
 * one is checked by default. Each group joins the document's form field list when it is
 * constructed or cloned, and it creates its underlying PDF radio group only when a page is
 * assigned. CreateRadioButton adds each new button both to this group and to a paragraph. Every
 * SetDefaultRadioButton overload ends in the index version, which moves the checked state.
 * Appearance setters raise a CreateStyle flag that is serialized with the other attributes.
 */
using System;
using System.ComponentModel;
using System.Collections;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using System.Drawing;
using Syncfusion.DLS;
using Syncfusion.Layouting;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf.DLS
{
    public class PDFRadioGroup : Syncfusion.DLS.XDLSSerializableBase, IPDFField
    {
        bool m_readOnly = false;
        string m_name = null;
        string m_toolTip = null;
        bool m_flatten = false;
        ArrayList m_items = null;
        IPDFPage m_page = null;
        IPDFRadioGroup m_radioGroup = null;
        /// <summary>
        /// Name uses this to generate a default name and Page uses it to reach the inner document's
        /// form; Clone replaces it through SetDocument.
        /// </summary>
        PDFLogicDocument m_doc = null;

        BorderStyle m_borderStyle;
        Syncfusion.Pdf.Shared.PDFColor m_background;
        Syncfusion.Pdf.Shared.PDFColor m_foreColor;
        Syncfusion.Pdf.Shared.PDFColor m_borderColor;
        /// <summary>
        /// Set by the appearance setters and exposed as CreateStyle; ReadXmlAttributes also reads
        /// it back directly.
        /// </summary>
        bool m_isCreateStyle;
        /// <summary>
        /// Index into the item list of the current default button; it is 0 before any button
        /// exists.
        /// </summary>
        int m_defaultRadioButton = 0;

        #region Implementation IField

        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                if (m_readOnly != value)
                {
                    m_readOnly = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the PDFRadioButton.
        /// </summary>
        public string Name
        {
            get
            {
                // A name is generated on first read and then kept; WriteXmlAttributes writes the
                // field directly, so a group whose Name was never read is written without a
                // generated name.
                if (m_name == null)
                {
                    m_name = m_doc.InnerDocument.GenerateName();
                }
                return m_name;
            }
            set
            {
                if (m_name != value)
                {
                    m_name = value;
                }
            }
        }

        public string ToolTip
        {
            get
            {
                return m_toolTip;
            }
            set
            {
                if (m_toolTip != value)
                {
                    m_toolTip = value;
                }
            }
        }

        public bool Flatten
        {
            get
            {
                return m_flatten;
            }
            set
            {
                if (m_flatten != value)
                {
                    m_flatten = value;
                }
            }
        }

        #endregion
        public BorderStyle BorderStyle
        {
            get { return m_borderStyle; }
            set
            {
                if (m_borderStyle != value)
                {
                    m_borderStyle = value;
                    // Only a real change of border style sets the flag, while the color setters
                    // set it on every assignment, even when the color is the same.
                    m_isCreateStyle = true;
                }
            }
        }

        public Syncfusion.Pdf.Shared.PDFColor BackColor
        {
            get { return m_background; }
            set
            {
                m_background = value;
                m_isCreateStyle = true;
            }
        }

        public Syncfusion.Pdf.Shared.PDFColor ForeColor
        {
            get { return m_foreColor; }
            set
            {
                m_foreColor = value;
                m_isCreateStyle = true;
            }
        }

        public Syncfusion.Pdf.Shared.PDFColor BorderColor
        {
            get { return m_borderColor; }
            set
            {
                m_borderColor = value;
                m_isCreateStyle = true;
            }
        }
        public PDFRadioButton this[string name]
        {
            get
            {
                // Linear search that returns the first button with a matching name, or null when
                // none matches.
                PDFRadioButton but = null;
                int count = Items.Count;
                for (int i = 0; i < count; i++)
                {
                    PDFRadioButton tempButton = Items[i] as PDFRadioButton;
                    if (tempButton.Name == name)
                    {
                        but = tempButton;
                        break;
                    }
                }
                return but;
            }
        }
        public PDFRadioButton this[int index]
        {
            // An index outside the list throws from ArrayList.
            get { return Items[index] as PDFRadioButton; }
        }
        public int Count
        {
            // Reading Count creates the empty list if none exists yet.
            get { return Items.Count; }
        }
        public PDFFieldType FieldType
        {
            get { return PDFFieldType.RadioGroup; }
        }
        internal bool CreateStyle
        {
            get { return m_isCreateStyle; }
        }
        /// <summary>
        /// The underlying PDF radio group is created on the first assignment of a non-null page in
        /// each inner document. Assigning a different page later keeps the group that already
        /// exists.
        /// </summary>
        internal IPDFPage Page
        {
            get { return m_page; }
            set
            {
                if (m_page != value)
                {
                    m_page = value;
                    // Comparing Form catches a group cloned into another document: its radio group
                    // still belongs to the source form, so the next page assigned creates a new
                    // group in the target form.
                    if ((m_radioGroup == null || m_radioGroup.Form != m_doc.InnerDocument.Form) && m_page != null)
                    {
                        m_radioGroup = m_doc.InnerDocument.Form.CreateRadioGroup(m_page);
                    }
                }
            }
        }
        /// <summary>
        /// Null until a page has been assigned.
        /// </summary>
        internal IPDFRadioGroup PDFGroup
        {
            get { return m_radioGroup; }
        }
        internal ArrayList Items
        {
            // !!! ATTENTION. In clone need to return the item collection to null
            get
            {
                if (m_items == null)
                {
                    m_items = new ArrayList();
                }
                return m_items;
            }
            set
            {
                m_items = value;
            }
        }

        /// <summary>
        /// Clone uses this to point the copy at its target document; Name and Page read m_doc
        /// afterwards.
        /// </summary>
        internal PDFLogicDocument SetDocument
        {
            set

            {
                m_doc = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFRadioGroup"/> class.
        /// </summary>
        /// <param name="doc">The doc.</param>
        public PDFRadioGroup(IDocument doc)
            : base(doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }
            m_doc = doc as PDFLogicDocument;
            // Registration happens here, so every constructed group is listed in the form's fields
            // even before it has buttons.
            m_doc.Form.Fields.Add(this);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <param name="doc">The target document for clone.</param>
        /// <returns></returns>
        public PDFRadioGroup Clone(PDFLogicDocument doc)
        {
            // A shallow copy shares every reference field with the original, including the page
            // and the PDF radio group. The document and the item list are replaced on the copy,
            // which joins the target's fields as a new group does.
            PDFRadioGroup group = (PDFRadioGroup)this.MemberwiseClone();
            group.SetDocument = doc;
            group.Items = null;
            doc.Form.Fields.Add(group);

            return group;
        }

        #region Xml Serialization
        /// <summary>
        /// Writes serialized XML attributes of element.
        /// </summary>
        /// <param name="writer">An instance of the DLSAttributeWriter class.</param>
        protected override void WriteXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteValue("Name", m_name);
            writer.WriteValue("ReadOnly", this.ReadOnly);
            writer.WriteValue("ToolTip", this.ToolTip);
            writer.WriteValue("Flatten", this.Flatten);
            //Drawing
            writer.WriteValue("BackColor", this.BackColor);
            writer.WriteValue("BorderColor", this.BorderColor);
            writer.WriteValue("ForeColor", this.ForeColor);
            writer.WriteValue("BorderStyle", this.BorderStyle);
            // Written so that a reader restores whether style creation was requested instead of
            // deriving it again.
            writer.WriteValue("CreateStyle", this.CreateStyle);
        }

        /// <summary>
        /// Reads serialized XML attributes of element.
        /// </summary>
        /// <param name="reader">An instance of the DLSAttributeReader class.</param>
        protected override void ReadXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            if (reader.HasAttribute("Name"))
            {
                m_name = reader.ReadString("Name");
            }
            if (reader.HasAttribute("ReadOnly"))
            {
                // ReadOnly, ToolTip and Flatten go through their setters, which only store the
                // value.
                this.ReadOnly = reader.ReadBoolean("ReadOnly");
            }
            if (reader.HasAttribute("ToolTip"))
            {
                this.ToolTip = reader.ReadString("ToolTip");
            }
            if (reader.HasAttribute("Flatten"))
            {
                this.Flatten = reader.ReadBoolean("Flatten");
            }
            //Drawing
            if (reader.HasAttribute("BackColor"))
            {
                // This setter raises the style flag while reading, but the CreateStyle attribute,
                // read last, then restores the saved value, so a group saved with false still
                // loads with false.
                this.BackColor = reader.ReadColor("BackColor");
            }
            if (reader.HasAttribute("BorderColor"))
            {
                this.BorderColor = reader.ReadColor("BorderColor");
            }
            if (reader.HasAttribute("ForeColor"))
            {
                this.ForeColor = reader.ReadColor("ForeColor");
            }
            if (reader.HasAttribute("BorderStyle"))
            {
                this.BorderStyle = (BorderStyle)reader.ReadEnum("BorderStyle", typeof(BorderStyle));
            }
            if (reader.HasAttribute("CreateStyle"))
            {
                m_isCreateStyle = reader.ReadBoolean("CreateStyle");
            }
        }
        #endregion

        #region Public interfaces
        /// <summary>
        /// Creates the new RadioButton.
        /// </summary>
        ///  <param name="paragraph">The paragraph.</param>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public PDFRadioButton CreateRadioButton(IPDFParagraph paragraph, SizeF size)
        {
            // The button is created with a reference to this group, added to this group's list and
            // then to the paragraph; the paragraph must be a PDFParagraph.
            PDFRadioButton button = new PDFRadioButton(paragraph as IParagraph, this);
            button.Size = size;
            this.Items.Add(button);
            (paragraph as PDFParagraph).AddItem(button);
            return button;
        }

        /// <summary>
        /// This method unchecks the previous default, whose index starts at 0, and checks the
        /// button at index. An index out of the buttons' range throws.
        /// Example: with the default at 0, calling it with 2 unchecks button 0, checks button 2,
        /// and stores 2.
        /// </summary>
        public void SetDefaultRadioButton(int index)
        {
            if (index < 0 || index >= Items.Count)
                throw new ArgumentOutOfRangeException(
                    "index", index,
                    "Index can't be less than 0 or more than total objects in the collection.");

            (m_items[m_defaultRadioButton] as PDFRadioButton).SetChecked(false);
            (m_items[index] as PDFRadioButton).SetChecked(true);


            // Stored only after both buttons are updated; passing the current default unchecks and
            // then rechecks the same button, which leaves it checked.
            m_defaultRadioButton = index;
        }

        public void SetDefaultRadioButton(string name)
        {
            // Finds the first button with the given name; when none matches, the call returns
            // without changing anything or throwing.
            int i = 0;
            bool found = false;
            for (i = 0; i < Items.Count; i++)
            {
                if ((m_items[i] as PDFRadioButton).Name == name)
                {
                    found = true;
                    break;
                }
            }
            if (found)
            {
                SetDefaultRadioButton(i);
            }
        }

        public void SetDefaultRadioButton(PDFRadioButton radio)
        {
            if (radio == null)
            {
                throw new ArgumentNullException("radio");
            }
            // A button from another group is refused; for one that is present, IndexOf gives its
            // first position in the list.
            if (!Items.Contains(radio))
            {
                throw new ArgumentOutOfRangeException("radio", radio,
                    "The radio button is from another collection.");
            }
            SetDefaultRadioButton(m_items.IndexOf(radio));
        }

        #endregion
    }
}
