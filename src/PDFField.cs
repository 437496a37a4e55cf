using System;
using System.Drawing;
using Syncfusion.DLS;
using Syncfusion.Pdf.Shared;
using Syncfusion.Collections;
using Syncfusion.Layouting;
using Syncfusion.DLS.XML;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents base class for PDF form fields.
    /// </summary>
    public abstract class PDFField : ParagraphItem, ILeafWidget, IPDFField
    {
        #region Fields
        private bool m_readOnly;
        private string m_name;
        private string m_toolTip;
        private SizeF m_size;
        private bool m_flatten;
        private BorderStyle m_borderStyle;
        private PDFColor m_background;
        private PDFColor m_foreColor;
        private PDFColor m_borderColor;
        private bool m_isCreateStyle = false;
        private PDFFormActions m_actions;

        #endregion

        #region Properties
        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        public abstract PDFFieldType FieldType { get; }

        /// <summary>
        /// Gets or sets the form actions.
        /// </summary>
        /// <value>The form actions.</value>
        public PDFFormActions Actions
        {
            get
            {
                // Actions are created on first access, so this getter never returns null unless a
                // caller sets null explicitly.
                if(m_actions == null)
                    m_actions = new PDFFormActions();
                return m_actions;
            }
            set
            {
                if (m_actions != value)
                    m_actions = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this 
        /// <see cref="PDFField"/> is ReadOnly.
        /// </summary>
        /// <value><c>true</c> if read only; otherwise, <c>false</c>.</value>
        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                if(m_readOnly != value)
                    m_readOnly = value;
            }
        }

        /// <summary>
        /// Gets or sets field name.
        /// </summary>
        /// <value>String value.</value>
        public string Name
        {
            get
            {
                if (m_name == null)
                {
                    // The name is generated lazily from the inner document the first time it is
                    // read, so this cast requires Document to be a PDFLogicDocument.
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
        /// Gets or sets the tooltip.
        /// </summary>
        /// <value>The tooltip.</value>
        public string ToolTip
        {
            get
            {
                return m_toolTip;
            }
            set
            {
                if (m_toolTip != value)
                    m_toolTip = value;
            }
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>The size.</value>
        public SizeF Size
        {
            get
            {
                return m_size;
            }
            set
            {
                if (m_size != value)
                    m_size = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to flatten.
        /// </summary>
        /// <value><c>true</c> if flatten; otherwise, <c>false</c>.</value>
        public bool Flatten
        {
            get
            {
                return m_flatten;
            }
            set
            {
                if(m_flatten != value)
                    m_flatten = value;
            }
        }

        /// <summary>
        /// Gets or sets PDF form field's border style.
        /// </summary>
        /// <value>The <see cref="Syncfusion.Pdf.DLS.BorderStyle"/> value.</value>
        public BorderStyle BorderStyle
        {
            get
            {
                return m_borderStyle;
            }
            set
            {
                if (m_borderStyle != value)
                {
                    m_borderStyle = value;
                    // Any change to style or colours marks the field as needing a custom
                    // appearance style; the colour setters mark it even when the value is
                    // unchanged.
                    m_isCreateStyle = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of PDF widget annotation background.
        /// </summary>
        /// <value>The <see cref="Syncfusion.Pdf.Shared.PDFColor"/> value.</value>
        public PDFColor BackColor
        {
            get
            {
                return m_background;
            }
            set
            {
                m_background = value;
                m_isCreateStyle = true;
            }
        }

        /// <summary>
        /// Gets or sets the color of PDF widget annotation foreground.
        /// </summary>
        /// <value>The <see cref="Syncfusion.Pdf.Shared.PDFColor"/> value.</value>
        public PDFColor ForeColor
        {
            get
            {
                return m_foreColor;
            }
            set
            {
                m_foreColor = value;
                m_isCreateStyle = true;
            }
        }

        /// <summary>
        /// Gets or sets the color of PDF widget annotation border.
        /// </summary>
        /// <value>The <see cref="Syncfusion.Pdf.Shared.PDFColor"/> value.</value>
        public PDFColor BorderColor
        {
            get
            {
                return m_borderColor;
            }
            set
            {
                m_borderColor = value;
                m_isCreateStyle = true;
            }
        }

        internal bool CreateStyle
        {
            get
            {
                return m_isCreateStyle;
            }
            set
            {
                m_isCreateStyle = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFField"/> class.
        /// </summary>
        /// <param name="doc">The parent <see cref="IDocument"/>.</param>
        public PDFField(IDocument doc) : base(doc)
        {
            if(doc == null)
                throw new ArgumentNullException("doc");
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Clones this instance of <see cref="PDFField"/> object.
        /// </summary>
        /// <param name="paragraph">Destination paragraph.</param>
        /// <returns>Cloned instance of this field.</returns>
        public override IParagraphItem Clone(IParagraph paragraph)
        {
            // The base returns null; each concrete field overrides Clone to build its own
            // instance.
            return null;
        }

        /// <summary>
        /// Clone properties of current widget annotation to target.
        /// </summary>
        /// <param name="field">The target field.</param>
        protected virtual void CloneProperties(PDFField field)
        {
            field.BorderColor = BorderColor;
            field.ForeColor = ForeColor;
            field.BackColor = BackColor;
            field.BorderStyle = BorderStyle;
            // CreateStyle is copied after the colours and border style because those setters force
            // it to true; copying it last keeps the source's value.
            field.CreateStyle = CreateStyle;
            field.Size = Size;
            field.Flatten = Flatten;
            field.ToolTip = ToolTip;
            // Reading Name here generates one on the source if it had none, so source and clone
            // share that generated name.
            field.Name = Name;
            field.ReadOnly = ReadOnly;
            field.Actions.Activate = Actions.Activate == null ? null : Actions.Activate.Clone();
        }

        protected override void InitXDLSHolder()
        {
            // When no activate action exists yet, a factory is registered that calls SetAction
            // once the action is read back from XML.
            object action = Actions.Activate;
            if (action == null)
            {
                AssignActionDelegate handler = SetAction;
                action = new ActionFactory(handler, Document);
            }

            XDLSHolder.AddElement("action", action);
        }

        /// <summary>
        /// Sets the action.
        /// </summary>
        /// <param name="action">The action.</param>
        private void SetAction(PDFAction action)
        {
            // Writes the field directly; this relies on Actions having been read first, as
            // InitXDLSHolder does, so m_actions is not null.
            m_actions.Activate = action;
        }

        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);

            writer.WriteValue("Name", m_name);
            writer.WriteValue("width", Size.Width);
            writer.WriteValue("height", Size.Height);
            writer.WriteValue("ReadOnly", ReadOnly);
            writer.WriteValue("ToolTip", ToolTip);
            writer.WriteValue("Flatten", Flatten);
            // Colours are converted to System.Drawing.Color for the writer and read back with
            // ReadColor.
            writer.WriteValue("BackColor", (Color)BackColor);
            writer.WriteValue("BorderColor", (Color)BorderColor);
            writer.WriteValue("ForeColor", (Color)ForeColor);
            writer.WriteValue("BorderStyle", BorderStyle);
            writer.WriteValue("CreateStyle", CreateStyle);
        }

        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            // Size is reset before reading so a missing width or height ends up as zero rather
            // than keeping an earlier value.
            m_size = SizeF.Empty;
            if (reader.HasAttribute("width"))
                m_size.Width = reader.ReadFloat("width");
            if (reader.HasAttribute("height"))
                m_size.Height = reader.ReadFloat("height");
            if (reader.HasAttribute("Name"))
                m_name = reader.ReadString("Name");
            if (reader.HasAttribute("ToolTip"))
                ToolTip = reader.ReadString("ToolTip");
            if (reader.HasAttribute("Flatten"))
                Flatten = reader.ReadBoolean("Flatten");
            if (reader.HasAttribute("ReadOnly"))
                ReadOnly = reader.ReadBoolean("ReadOnly");
            if (reader.HasAttribute("BackColor"))
                BackColor = reader.ReadColor("BackColor");
            if (reader.HasAttribute("BorderColor"))
                BorderColor = reader.ReadColor("BorderColor");
            if (reader.HasAttribute("ForeColor"))
                ForeColor = reader.ReadColor("ForeColor");
            if (reader.HasAttribute("BorderStyle"))
                BorderStyle = (BorderStyle)reader.ReadEnum("BorderStyle", typeof(BorderStyle));
            if (reader.HasAttribute("CreateStyle"))
            {
                // Read last and assigned to the field directly, because the colour and border
                // setters above set it to true as a side effect.
                m_isCreateStyle = reader.ReadBoolean("CreateStyle");
            }
        }
        #endregion

        #region Interfaces
        #region ILeafWidget Members
        SizeF ILeafWidget.Measure(CustomGraphics graphics)
        {
            if (graphics == null)
                throw new ArgumentNullException("graphics");

            // Layout size is just the stored size; graphics is not used beyond the null check.
            return m_size;
        }
        #endregion
        #endregion
    }
}
