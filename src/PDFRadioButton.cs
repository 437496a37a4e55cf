/*
 * PDFRadioButton is a radio button paragraph item rather than a PDFField. It keeps its own name,
 * size and checked state, along with a reference to its radio group. Callers can only read the
 * checked state, and it is changed internally through SetChecked or by XML reading. Cloning puts
 * the copy into the group with the same name in the target document's form, and clones the source
 * group into that form when no such group exists. In XDLS the group is stored as a reference
 * element, and RestoreReference resolves it by position in the form's radio groups and adds the
 * button to that group's items.
 */
using System;

using Syncfusion.Pdf.Shared;
using Syncfusion.DLS;
using Syncfusion.Layouting;
using System.Drawing;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represent radio button field
    /// </summary>
    public class PDFRadioButton : ParagraphItem, ILeafWidget
    {
        #region Fields
        /// <summary>
        /// Null until set or read; the Name getter then fills it from the inner document's name
        /// generator.
        /// </summary>
        private string m_name;
        private bool m_checked;
        private SizeF m_size;
        /// <summary>
        /// Group whose items include this button. It is set by the two-argument constructor, by
        /// Clone and by RestoreReference.
        /// </summary>
        private PDFRadioGroup m_radioGroup;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets button's name.
        /// </summary>
        /// <value>string value.</value>
        public string Name
        {
            get
            {
                if (m_name == null)
                {
                    m_name = ((PDFLogicDocument)Document).InnerDocument.GenerateName();
                }
                return m_name;
            }
            set
            {
                if (m_name != value)
                    m_name = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="PDFRadioButton"/> is checked.
        /// </summary>
        /// <value><c>true</c> if checked; otherwise, <c>false</c>.</value>
        public bool Checked
        {
            get { return m_checked; }
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>The size object.</value>
        public SizeF Size
        {
            get { return m_size; }
            set 
            {
                if (m_size != value)
                    m_size = value;
            }
        }

        /// <summary>
        /// Gets or sets the group.
        /// </summary>
        /// <value>The group.</value>
        internal PDFRadioGroup Group
        {
            get { return m_radioGroup; }
            set { m_radioGroup = value; }
        } 
        #endregion 

        #region Constructor
        /// <summary>
        /// Leaves the group null; Clone and RestoreReference assign one afterwards.
        /// </summary>
        public PDFRadioButton(IDocument doc)
            : base(doc)
        {
        }

        /// <summary>
        /// The document comes from the paragraph, and the button is not added to the group's items
        /// here.
        /// </summary>
        public PDFRadioButton(IParagraph paragraph, PDFRadioGroup group)
            : base((paragraph as Paragraph).Document)
        {
            if (group == null)
                throw new ArgumentNullException("group");

            m_radioGroup = group;
        } 
        #endregion

        #region Overrides
        /// <summary>
        /// Clones this instance of <see cref="PDFRadioButton"/> object.
        /// </summary>
        /// <param name="paragraph">Destination paragraph.</param>
        /// <returns>Cloned instance of this field.</returns>
        public override IParagraphItem Clone(IParagraph paragraph)
        {
            PDFRadioButton newItem = new PDFRadioButton(paragraph.Document);
            newItem.SetOwnerParagraph(paragraph as Paragraph, StartIndex);
            // Reading Name may first generate a name for the source, so the source and the copy
            // end up with the same name.
            newItem.Name = Name;
            newItem.Size = Size;
            newItem.SetChecked(Checked);
            PDFLogicDocument doc = paragraph.Document as PDFLogicDocument;
            // Groups are matched by name in the target document; a missing group is cloned in.
            // Either way the group receives the new button.
            PDFRadioGroup group = doc.Form.RadioGroups[this.Group.Name];
            // No group with the source group's name exists in the target form, so a clone of it is
            // added there.
            if (group == null)
            {
                group = Group.Clone(doc);
                doc.Form.RadioGroups.Add(group);
            }
            group.Items.Add(newItem);
            newItem.Group = group;

            return newItem;
        }

        #region XDLS
        protected override void WriteXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteValue("type", "RadioButton");
            writer.WriteValue("Name", m_name);
            writer.WriteValue("Checked", Checked);
            writer.WriteValue("width", Size.Width);
            writer.WriteValue("height", Size.Height);
        }

        protected override void ReadXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            // Size is reset first, so a missing width or height reads back as zero instead of
            // keeping the earlier value.
            m_size = SizeF.Empty;
            if (reader.HasAttribute("width"))
                m_size.Width = reader.ReadFloat("width");
            if (reader.HasAttribute("height"))
                m_size.Height = reader.ReadFloat("height");
            if (reader.HasAttribute("Checked"))
                m_checked = reader.ReadBoolean("Checked");
            if (reader.HasAttribute("Name"))
                m_name = reader.ReadString("Name");
        }

        protected override void InitXDLSHolder()
        {
            // The group is stored as a reference element, which reading later resolves in
            // RestoreReference.
            base.XDLSHolder.AddRefElement("RadioGroup", this.Group);
        }

        protected override void RestoreReference(string name, int index)
        {
            base.RestoreReference(name, index);
            if (name == "RadioGroup")
            {
                // index is a position in the form's RadioGroups collection; for example 0 selects
                // the first group, and this button is then appended to its items.
                PDFRadioGroup group = (Document as PDFLogicDocument).Form.RadioGroups[index];
                group.Items.Add(this);
                m_radioGroup = group;
            }
        }
        #endregion

        protected override void CreateLayoutInfo()
        {
            this.m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Horizontal);
        }
        #endregion
        #region ILeafWidget Members
        /// <summary>
        /// The measured size is the stored size, whatever the graphics object is.
        /// </summary>
        SizeF ILeafWidget.Measure(CustomGraphics graphics)
        {
            if (graphics == null)
                throw new ArgumentNullException("graphics");

            return m_size;
        }
        #endregion

        #region IWidget Members
        void IWidget.Draw(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            (cg as PDFCustomGraphics).DrawRadioButton(this, ltWidget);
        }
        #endregion

        internal void SetChecked(bool value)
        {
            m_checked = value;
        }
    }
}
