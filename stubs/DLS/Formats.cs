// Stand-in for outside code that this project cannot have (the document model), written from
// its callers: keyed formats (character and shape) and styles.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Syncfusion.DLS.XML;

namespace Syncfusion.DLS
{
    public enum UnderlineStyle
    {
        None,
        Single
    }

    public enum SubSuperScript
    {
        None
    }

    public enum DashStyle
    {
        Solid,
        Dash,
        Dot,
        DashDot
    }

    /// <summary>
    /// A keyed property bag: a key set here wins, then the parent format's, then the default.
    /// </summary>
    public abstract class FormatBase : XDLSSerializableBase
    {
        private Hashtable m_values = new Hashtable();
        private object m_owner;

        protected FormatBase()
            : base(null)
        {
        }

        /// <summary>
        /// Gets or sets the entity that owns this format; it decides the parent format.
        /// </summary>
        public object Owner
        {
            get { return m_owner; }
            set { m_owner = value; }
        }

        protected internal object this[int key]
        {
            get
            {
                if (m_values.ContainsKey(key))
                    return m_values[key];
                FormatBase parent = ParentFormat;
                if (parent != null && parent.HasKeyInChain(key))
                    return parent[key];
                return GetDefValue(key);
            }
            set
            {
                m_values[key] = value;
            }
        }

        /// <summary>
        /// Gets whether the key is set in this format itself.
        /// </summary>
        public bool HasKey(int key)
        {
            return m_values.ContainsKey(key);
        }

        private bool HasKeyInChain(int key)
        {
            if (HasKey(key))
                return true;
            FormatBase parent = ParentFormat;
            return parent != null && parent.HasKeyInChain(key);
        }

        protected virtual FormatBase ParentFormat
        {
            get { return null; }
        }

        protected internal virtual object GetDefValue(int key)
        {
            return null;
        }

        /// <summary>
        /// Copies every key set in the given format into this one.
        /// </summary>
        public void ImportContainer(FormatBase format)
        {
            foreach (DictionaryEntry entry in format.m_values)
                m_values[entry.Key] = entry.Value;
        }
    }

    /// <summary>
    /// Character format: font, size, style flags and colour.
    /// </summary>
    public class CharacterFormat : FormatBase
    {
        protected const int FontNameKey = 1;
        protected const int FontSizeKey = 2;
        protected const int BoldKey = 3;
        protected const int ItalicKey = 4;
        protected const int StrikeoutKey = 5;
        protected const int TextColorKey = 6;
        protected const int UnderlineKey = 7;
        protected const int CharacterSpacingKey = 8;
        protected const int PositionKey = 9;
        protected const int SubSuperScriptKey = 10;
        protected const int LineBreakKey = 11;
        protected const int DoubleStrikeKey = 14;

        public CharacterFormat()
        {
        }

        public string FontName
        {
            get { return (string)this[FontNameKey]; }
            set { this[FontNameKey] = value; }
        }

        public float FontSize
        {
            get { return (float)this[FontSizeKey]; }
            set { this[FontSizeKey] = value; }
        }

        public bool Bold
        {
            get { return (bool)this[BoldKey]; }
            set { this[BoldKey] = value; }
        }

        public bool Italic
        {
            get { return (bool)this[ItalicKey]; }
            set { this[ItalicKey] = value; }
        }

        public bool Strikeout
        {
            get { return (bool)this[StrikeoutKey]; }
            set { this[StrikeoutKey] = value; }
        }

        public Color TextColor
        {
            get { return (Color)this[TextColorKey]; }
            set { this[TextColorKey] = value; }
        }

        public float CharacterSpacing
        {
            get { return (float)this[CharacterSpacingKey]; }
            set { this[CharacterSpacingKey] = value; }
        }

        /// <summary>
        /// Gets or sets the text's rise above the baseline, in points.
        /// </summary>
        public float Position
        {
            get { return (float)this[PositionKey]; }
            set { this[PositionKey] = value; }
        }

        /// <summary>
        /// Gets or sets whether the text range ends its line.
        /// </summary>
        public bool LineBreak
        {
            get { return (bool)this[LineBreakKey]; }
            set { this[LineBreakKey] = value; }
        }

        /// <summary>
        /// A text range takes what it does not set from its paragraph; a paragraph from its style.
        /// </summary>
        protected override FormatBase ParentFormat
        {
            get
            {
                TextRange range = Owner as TextRange;
                if (range != null && range.OwnerParagraph != null)
                    return range.OwnerParagraph.CharacterFormat;
                Paragraph paragraph = Owner as Paragraph;
                if (paragraph != null && paragraph.Style != null)
                    return ((ParagraphStyle)paragraph.Style).CharacterFormat;
                return null;
            }
        }

        protected internal override object GetDefValue(int key)
        {
            switch (key)
            {
                case FontNameKey:
                    return "Times New Roman";
                case FontSizeKey:
                    return 12f;
                case TextColorKey:
                    return Color.Black;
                case UnderlineKey:
                    return UnderlineStyle.None;
                case SubSuperScriptKey:
                    return SubSuperScript.None;
                case CharacterSpacingKey:
                case PositionKey:
                    return 0f;
                case BoldKey:
                case ItalicKey:
                case StrikeoutKey:
                case LineBreakKey:
                case DoubleStrikeKey:
                    return false;
            }
            return null;
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            if (HasKey(FontNameKey)) writer.WriteValue("FontName", FontName);
            if (HasKey(FontSizeKey)) writer.WriteValue("FontSize", FontSize);
            if (HasKey(BoldKey)) writer.WriteValue("Bold", Bold);
            if (HasKey(ItalicKey)) writer.WriteValue("Italic", Italic);
            if (HasKey(StrikeoutKey)) writer.WriteValue("Strikeout", Strikeout);
            if (HasKey(TextColorKey)) writer.WriteValue("TextColor", TextColor);
            if (HasKey(UnderlineKey)) writer.WriteValue("Underline", (UnderlineStyle)this[UnderlineKey]);
            if (HasKey(CharacterSpacingKey)) writer.WriteValue("CharacterSpacing", CharacterSpacing);
            if (HasKey(PositionKey)) writer.WriteValue("Position", Position);
            if (HasKey(LineBreakKey)) writer.WriteValue("LineBreak", LineBreak);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            if (reader.HasAttribute("FontName")) FontName = reader.ReadString("FontName");
            if (reader.HasAttribute("FontSize")) FontSize = reader.ReadFloat("FontSize");
            if (reader.HasAttribute("Bold")) Bold = reader.ReadBoolean("Bold");
            if (reader.HasAttribute("Italic")) Italic = reader.ReadBoolean("Italic");
            if (reader.HasAttribute("Strikeout")) Strikeout = reader.ReadBoolean("Strikeout");
            if (reader.HasAttribute("TextColor")) TextColor = reader.ReadColor("TextColor");
            if (reader.HasAttribute("Underline")) this[UnderlineKey] = reader.ReadEnum("Underline", typeof(UnderlineStyle));
            if (reader.HasAttribute("CharacterSpacing")) CharacterSpacing = reader.ReadFloat("CharacterSpacing");
            if (reader.HasAttribute("Position")) Position = reader.ReadFloat("Position");
            if (reader.HasAttribute("LineBreak")) LineBreak = reader.ReadBoolean("LineBreak");
        }
    }

    /// <summary>
    /// Fill of a shape.
    /// </summary>
    public class FillFormat
    {
        private ShapeFormat m_format;

        internal FillFormat(ShapeFormat format)
        {
            m_format = format;
        }

        public bool NoFill
        {
            get { return (bool)m_format[ShapeFormat.NoFillKey]; }
            set { m_format[ShapeFormat.NoFillKey] = value; }
        }

        public Color Color
        {
            get { return (Color)m_format[ShapeFormat.FillColorKey]; }
            set { m_format[ShapeFormat.FillColorKey] = value; }
        }

        public bool GradientFill
        {
            get { return (bool)m_format[ShapeFormat.GradientFillKey]; }
            set { m_format[ShapeFormat.GradientFillKey] = value; }
        }

        public Color GradientColorStart
        {
            get { return (Color)m_format[ShapeFormat.GradientStartKey]; }
            set { m_format[ShapeFormat.GradientStartKey] = value; }
        }

        public Color GradientColorEnd
        {
            get { return (Color)m_format[ShapeFormat.GradientEndKey]; }
            set { m_format[ShapeFormat.GradientEndKey] = value; }
        }

        public LinearGradientMode GradientMode
        {
            get { return (LinearGradientMode)m_format[ShapeFormat.GradientModeKey]; }
            set { m_format[ShapeFormat.GradientModeKey] = value; }
        }
    }

    /// <summary>
    /// Outline of a shape.
    /// </summary>
    public class LineFormat
    {
        private ShapeFormat m_format;

        internal LineFormat(ShapeFormat format)
        {
            m_format = format;
        }

        public bool NoLine
        {
            get { return (bool)m_format[ShapeFormat.NoLineKey]; }
            set { m_format[ShapeFormat.NoLineKey] = value; }
        }

        public Color LineColor
        {
            get { return (Color)m_format[ShapeFormat.LineColorKey]; }
            set { m_format[ShapeFormat.LineColorKey] = value; }
        }

        public float LineWidth
        {
            get { return (float)m_format[ShapeFormat.LineWidthKey]; }
            set { m_format[ShapeFormat.LineWidthKey] = value; }
        }

        public DashStyle DashStyle
        {
            get { return (DashStyle)m_format[ShapeFormat.DashStyleKey]; }
            set { m_format[ShapeFormat.DashStyleKey] = value; }
        }
    }

    /// <summary>
    /// Shape format: fill and line.
    /// </summary>
    public class ShapeFormat : FormatBase
    {
        internal const int NoFillKey = 1;
        internal const int FillColorKey = 2;
        internal const int GradientFillKey = 3;
        internal const int GradientStartKey = 4;
        internal const int GradientEndKey = 5;
        internal const int GradientModeKey = 6;
        internal const int NoLineKey = 7;
        internal const int LineColorKey = 8;
        internal const int LineWidthKey = 9;
        internal const int DashStyleKey = 10;

        private static readonly int[] s_keys = new int[] { NoFillKey, FillColorKey, GradientFillKey, GradientStartKey, GradientEndKey, GradientModeKey, NoLineKey, LineColorKey, LineWidthKey, DashStyleKey };
        private static readonly string[] s_names = new string[] { "NoFill", "FillColor", "GradientFill", "GradientStart", "GradientEnd", "GradientMode", "NoLine", "LineColor", "LineWidth", "DashStyle" };

        public ShapeFormat()
        {
        }

        public FillFormat Fill
        {
            get { return new FillFormat(this); }
        }

        public LineFormat Line
        {
            get { return new LineFormat(this); }
        }

        /// <summary>
        /// A shape takes what it does not set from its shape style.
        /// </summary>
        protected override FormatBase ParentFormat
        {
            get
            {
                Shape shape = Owner as Shape;
                if (shape == null || shape.StyleName == null)
                    return null;
                ShapeStyle style = ((Document)shape.Document).GetStyle(shape.StyleName) as ShapeStyle;
                return style == null ? null : style.ShapeFormat;
            }
        }

        protected internal override object GetDefValue(int key)
        {
            switch (key)
            {
                case NoFillKey:
                case GradientFillKey:
                case NoLineKey:
                    return false;
                case FillColorKey:
                case GradientEndKey:
                    return Color.White;
                case GradientStartKey:
                case LineColorKey:
                    return Color.Black;
                case GradientModeKey:
                    return LinearGradientMode.Horizontal;
                case LineWidthKey:
                    return 1f;
                case DashStyleKey:
                    return DashStyle.Solid;
            }
            return null;
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            for (int i = 0; i < s_keys.Length; i++)
            {
                if (!HasKey(s_keys[i]))
                    continue;
                object value = this[s_keys[i]];
                if (value is Color)
                    writer.WriteValue(s_names[i], (Color)value);
                else if (value is Enum)
                    writer.WriteValue(s_names[i], (Enum)value);
                else if (value is bool)
                    writer.WriteValue(s_names[i], (bool)value);
                else
                    writer.WriteValue(s_names[i], (float)value);
            }
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            for (int i = 0; i < s_keys.Length; i++)
            {
                if (!reader.HasAttribute(s_names[i]))
                    continue;
                object def = GetDefValue(s_keys[i]);
                if (def is Color)
                    this[s_keys[i]] = reader.ReadColor(s_names[i]);
                else if (def is Enum)
                    this[s_keys[i]] = reader.ReadEnum(s_names[i], def.GetType());
                else if (def is bool)
                    this[s_keys[i]] = reader.ReadBoolean(s_names[i]);
                else
                    this[s_keys[i]] = reader.ReadFloat(s_names[i]);
            }
        }
    }

    public enum StyleType
    {
        AbstractParagraphStyle,
        MasterStyle
    }

    public interface IStyle
    {
        string Name { get; set; }
    }

    public interface IParagraphStyle : IStyle
    {
        CharacterFormat CharacterFormat { get; }
    }

    public interface IShapeStyle : IStyle
    {
        ShapeFormat ShapeFormat { get; }
    }

    /// <summary>
    /// A named style.
    /// </summary>
    public abstract class Style : XDLSSerializableBase, IStyle
    {
        private string m_name;

        protected Style(IDocument doc)
            : base(doc)
        {
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Clones the style into the given document.
        /// </summary>
        internal abstract Style Clone(IDocument doc);

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("type", this is ShapeStyle ? "MasterStyle" : "AbstractParagraphStyle");
            writer.WriteValue("Name", m_name);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            m_name = reader.ReadString("Name");
        }
    }

    /// <summary>
    /// A paragraph style: a character format paragraphs take by name.
    /// </summary>
    public class ParagraphStyle : Style, IParagraphStyle
    {
        private CharacterFormat m_chFormat;

        public ParagraphStyle(IDocument doc)
            : base(doc)
        {
            m_chFormat = ((Document)doc).CreateCharacterFormatImpl();
        }

        public ParagraphStyle(IParagraphStyle style, IDocument doc)
            : this(doc)
        {
            Name = style.Name;
            m_chFormat.ImportContainer(style.CharacterFormat);
        }

        public CharacterFormat CharacterFormat
        {
            get { return m_chFormat; }
        }

        protected internal virtual IParagraphStyle CloneImpl(IDocument document)
        {
            return new ParagraphStyle(this, document);
        }

        internal override Style Clone(IDocument doc)
        {
            return (Style)CloneImpl(doc);
        }

        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("character-format", m_chFormat);
        }
    }

    /// <summary>
    /// A shape style: a shape format shapes take by name.
    /// </summary>
    public class ShapeStyle : Style, IShapeStyle
    {
        private ShapeFormat m_format;

        public ShapeStyle(IDocument doc)
            : base(doc)
        {
            m_format = ((Document)doc).CreateShapeFormatImpl();
        }

        public ShapeFormat ShapeFormat
        {
            get { return m_format; }
        }

        internal override Style Clone(IDocument doc)
        {
            ShapeStyle style = (ShapeStyle)((Document)doc).CreateStyleImpl(StyleType.MasterStyle);
            style.Name = Name;
            style.m_format.ImportContainer(m_format);
            return style;
        }

        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("shape-format", m_format);
        }
    }
}
