/*
 * PDFChoiceBox holds the state shared by list and combo fields: the item strings, a font created
 * as Helvetica on first use, and the flags MultiSelect, Sorted, SpellCheck and CommitOnSelChange.
 * It does not add itself to the form. The PDFComboBox and PDFListBox constructors do that.
 * Subclasses call CloneProperties from their Clone methods, and it copies the base field
 * properties followed by these. In XDLS the flags are written as attributes. The items are written
 * as an items element with one item child per string, each carrying a Value attribute, and the
 * font is written after them. Reading rebuilds the array from that element.
 */
using System;

using Syncfusion.Pdf.Shared;
using Syncfusion.DLS;
using Syncfusion.Pdf.Implementation.Objects;
using Syncfusion.Pdf.Implementation.Objects.Fonts;
using System.Collections;
using Syncfusion.DLS.XML;
using System.Xml;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the base class for choice box fields(combo box, list box).
    /// </summary>
    public abstract class PDFChoiceBox : PDFField
    {
        #region Fields
        private const FontBaseFamily DEF_FONT_NAME = FontBaseFamily.Helvetica;
        /// <summary>
        /// Item strings shown by the field; null and a zero-length array are both treated as having
        /// no items when writing.
        /// </summary>
        private string[] m_items;
        private IPDFFont m_font;
        private bool m_multiSelect;
        private bool m_sorted;
        private bool m_spellCheck;
        private bool m_commitOnSelChange;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public string[] Items
        {
            get { return m_items; }
            // The setter stores the caller's array itself without copying, so later changes to
            // that array show in the field.
            set 
            {
                if (m_items != value)
                    m_items = value;
            }
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font.</value>
        public IPDFFont Font
        {
            get
            {
                if (m_font == null)
                {
                    m_font = PDFLogicDocument.CreatePDFFont(DEF_FONT_NAME);
                }
                return m_font;
            }
            set
            {
                if (m_font != value)
                    m_font = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [multi select].
        /// </summary>
        /// <value><c>true</c> if [multi select]; otherwise, <c>false</c>.</value>
        public bool MultiSelect
        {
            get { return m_multiSelect; }
            set 
            {
                if (m_multiSelect != value)
                    m_multiSelect = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PDFChoiceBox"/> is sorted.
        /// </summary>
        /// <value><c>true</c> if sorted; otherwise, <c>false</c>.</value>
        public bool Sorted
        {
            get { return m_sorted; }
            set 
            {                
                if (m_sorted != value)
                    m_sorted = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [spell check].
        /// </summary>
        /// <value><c>true</c> if [spell check]; otherwise, <c>false</c>.</value>
        public bool SpellCheck
        {
            get { return m_spellCheck; }
            set 
            {
                if (m_spellCheck != value)
                    m_spellCheck = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [commit on sel change].
        /// </summary>
        /// <value><c>true</c> if [commit on sel change]; otherwise, <c>false</c>.</value>
        public bool CommitOnSelChange
        {
            get { return m_commitOnSelChange; }
            set 
            {
                if (m_commitOnSelChange != value)
                    m_commitOnSelChange = value;
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFChoiceBox"/> class.
        /// </summary>
        /// <param name="doc">The parent <see cref="IDocument"/>.</param>
        public PDFChoiceBox(IDocument doc)
            : base(doc)
        {
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Runs after the subclass has built and placed its new instance; base field properties are
        /// copied first, then the choice-specific ones.
        /// </summary>
        protected override void CloneProperties(PDFField field)
        {
            base.CloneProperties(field);
            // The target is used as a choice box; both subclasses pass a fresh instance of their
            // own type here.
            PDFChoiceBox list = field as PDFChoiceBox;
            // The clone gets an items array of its own.
            list.Items = Items == null ? null : (string[])Items.Clone();
            list.MultiSelect = MultiSelect;
            list.Sorted = Sorted;
            list.CommitOnSelChange = CommitOnSelChange;
            list.SpellCheck = SpellCheck;
            // Reading Font here may first create the default Helvetica font on the source; a
            // wrapped font is unwrapped so the copy gets a clone of the inner font.
            if (this.Font is PDFFontWrapper)
            {
                PDFFontWrapper wrapper = this.Font as PDFFontWrapper;
                list.Font = (wrapper.Font as PDFFont).Clone();
            }
            else
                list.Font = (this.Font as PDFFont).Clone();
        }
        #region XDLS

        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            // Unlike the subclass writers, base attributes come first here, followed by the four
            // flags.
            base.WriteXmlAttributes(writer);

            writer.WriteValue("MultiSelect", MultiSelect);
            writer.WriteValue("Sorted", Sorted);
            writer.WriteValue("SpellCheck", SpellCheck);
            writer.WriteValue("CommitOnSelChange", CommitOnSelChange);
        }

        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            // Each flag changes only when its attribute is present; attributes are looked up by
            // name, so the reading order need not match the writing order.
            if (reader.HasAttribute("CommitOnSelChange"))
                CommitOnSelChange = reader.ReadBoolean("CommitOnSelChange");
            if (reader.HasAttribute("MultiSelect"))
                MultiSelect = reader.ReadBoolean("MultiSelect");
            if (reader.HasAttribute("SpellCheck"))
                SpellCheck = reader.ReadBoolean("SpellCheck");
            if (reader.HasAttribute("Sorted"))
                Sorted = reader.ReadBoolean("Sorted");
        }

        protected override void WriteXmlContent(IXDLSContentWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            base.WriteXmlContent(writer);

            // Only a non-empty array is written; for example Items = {"A","B"} gives an items
            // element with two item children whose Value attributes are A and B.
            if (m_items != null && m_items.Length > 0)
            {
                // The underlying XmlWriter is used directly because items are nested elements
                // rather than attributes of this field.
                XmlWriter xmlWriter = writer.InnerWriter;
                xmlWriter.WriteStartElement("items");
                for (int i = 0, count = m_items.Length; i < count; i++)
                {
                    xmlWriter.WriteStartElement("item");

                    xmlWriter.WriteAttributeString("Value", m_items[i]);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }

            XMLUtils.WritePDFFont(writer, Font);
        }

        protected override bool ReadXmlContent(IXDLSContentReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // list collects values only from an items element and stays empty for any other tag.
            bool read = base.ReadXmlContent(reader);
            ArrayList list = new ArrayList();
            if (reader.TagName == "items")
            {
                XmlReader xmlReader = reader.InnerReader;
                // Emptiness must be checked before ReadStartElement moves past the start tag.
                bool isEmptyElement = xmlReader.IsEmptyElement;
                xmlReader.ReadStartElement();
                // After the start tag the reader sits on the first child, so this depth is the
                // child level; the loop ends when the reader reaches the items end tag one level
                // up.
                int depth = xmlReader.Depth;
                if (!isEmptyElement)
                {
                    while (depth == xmlReader.Depth)
                    {
                        // Whitespace, text and other non-element nodes at the child level are
                        // stepped over one node at a time.
                        if (xmlReader.NodeType != XmlNodeType.Element)
                        {
                            xmlReader.Read();
                            continue;
                        }

                        if (xmlReader.LocalName == "item")
                        {
                            // The Value attribute is read from the current item element, then Read
                            // moves to the next sibling node.
                            list.Add((reader as XDLSReader).ReadString("Value"));
                            xmlReader.Read();
                            continue;
                        }
                        // Any other element is passed over.
                        xmlReader.Skip();
                    }
                }

                // This replaces the base result, so an items element with no item children reports
                // false.
                read = (list.Count > 0);
            }
            // The stored items are replaced only when at least one value was read; an empty items
            // element keeps the current array.
            if (list.Count > 0)
                m_items = (string[])list.ToArray(typeof(string));

            // A PDFFont element replaces the font and marks the element as handled.
            if (reader.TagName == "PDFFont")
            {
                Font = XMLUtils.ReadPDFFont(reader);                
                read = true;
            }
            return read;
        }
        #endregion
        #endregion
    }
}
