// Stand-in for outside code that this project cannot have (the document model), written from
// its callers: paragraph items (text, pictures, canvases and shapes, bookmarks, breaks).
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Syncfusion.DLS.XML;
using Syncfusion.Layouting;

namespace Syncfusion.DLS
{
    public enum ParagraphItemType
    {
        TextRange,
        Picture,
        Shape,
        Table,
        BookmarkStart,
        BookmarkEnd,
        MergeField,
        PageBreak
    }

    public enum DLSFieldType
    {
        Unknown = 0,
        PageNumber = 1,
        PageCount = 2
    }

    /// <summary>
    /// A text range that stands for a field.
    /// </summary>
    public interface IField
    {
        DLSFieldType FieldType { get; set; }
    }

    public interface IParagraphItem
    {
        IDocument Document { get; }
    }

    /// <summary>
    /// Base of everything a paragraph holds; drawn through the layouter's widgets.
    /// </summary>
    public abstract class ParagraphItem : EntityBase, IParagraphItem, IWidget
    {
        #region Fields
        protected LayoutInfo m_layoutInfo;
        protected int m_iStartIndex;
        private Paragraph m_owner;
        #endregion

        protected ParagraphItem(IDocument doc)
            : base(doc)
        {
        }

        #region Properties
        public Paragraph OwnerParagraph
        {
            get { return m_owner; }
        }

        public int StartIndex
        {
            get { return m_iStartIndex; }
        }

        /// <summary>
        /// Gets the layout information, created on first use.
        /// </summary>
        public LayoutInfo LayoutInfo
        {
            get
            {
                if (m_layoutInfo == null)
                    CreateLayoutInfo();
                return m_layoutInfo;
            }
        }
        #endregion

        #region Methods
        public void SetOwnerParagraph(Paragraph paragraph, int startIndex)
        {
            m_owner = paragraph;
            m_iStartIndex = startIndex;
        }

        public virtual IParagraphItem Clone(IParagraph paragraph)
        {
            ParagraphItem item = (ParagraphItem)MemberwiseClone();
            item.SetDocument(paragraph.Document);
            item.m_layoutInfo = null;
            item.SetOwnerParagraph(paragraph as Paragraph, m_iStartIndex);
            return item;
        }

        protected internal virtual void CreateLayoutInfo()
        {
            m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Horizontal);
        }

        protected internal virtual void DrawImpl(CustomGraphics cg, LayoutedWidget ltWidget)
        {
        }

        public virtual void Draw(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            DrawImpl(cg, ltWidget);
        }
        #endregion
    }

    public interface ITextRange : IParagraphItem
    {
        string Text { get; set; }
        CharacterFormat CharacterFormat { get; }
    }

    /// <summary>
    /// A run of text with one character format.
    /// </summary>
    public class TextRange : ParagraphItem, ITextRange
    {
        protected CharacterFormat m_format;
        private string m_text = string.Empty;

        public TextRange(IDocument doc)
            : base(doc)
        {
            m_format = ((Document)doc).CreateCharacterFormatImpl();
            m_format.Owner = this;
        }

        protected TextRange(ITextRange txtRange, IParagraph paragraph)
            : this(paragraph.Document)
        {
            m_text = txtRange.Text;
            m_format.ImportContainer(txtRange.CharacterFormat);
            SetOwnerParagraph(paragraph as Paragraph, ((TextRange)txtRange).StartIndex);
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value == null ? string.Empty : value; }
        }

        public CharacterFormat CharacterFormat
        {
            get { return m_format; }
        }

        protected internal override void CreateLayoutInfo()
        {
            m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Horizontal);
            m_layoutInfo.IsLineBreak = m_format.LineBreak;
        }

        protected internal override void DrawImpl(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            cg.DrawString(ltWidget.Text, this, ltWidget.Bounds);
        }

        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("character-format", m_format);
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("type", "TextRange");
            writer.WriteValue("Text", m_text);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            if (reader.HasAttribute("Text"))
                m_text = reader.ReadString("Text");
        }
    }

    /// <summary>
    /// An image of a given size.
    /// </summary>
    public class Picture : ParagraphItem, ILeafWidget
    {
        private Image m_image;
        private SizeF m_size;

        public Picture(IDocument doc)
            : base(doc)
        {
        }

        protected Picture(Picture picture, IParagraph paragraph)
            : base(paragraph.Document)
        {
            m_image = picture.m_image == null ? null : (Image)picture.m_image.Clone();
            m_size = picture.m_size;
        }

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; }
        }

        public SizeF Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        SizeF ILeafWidget.Measure(CustomGraphics graphics)
        {
            return m_size;
        }

        protected internal override void DrawImpl(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            cg.DrawPicture(this, ltWidget.Bounds);
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("type", "Picture");
            writer.WriteValue("width", m_size.Width);
            writer.WriteValue("height", m_size.Height);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            m_size = new SizeF(reader.ReadFloat("width"), reader.ReadFloat("height"));
        }

        protected internal override void WriteXmlContent(IXDLSContentWriter writer)
        {
            MemoryStream stream = new MemoryStream();
            m_image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            writer.WriteChildBinaryElement("image", stream.ToArray());
        }

        protected internal override bool ReadXmlContent(IXDLSContentReader reader)
        {
            if (reader.TagName != "image")
                return false;
            m_image = Image.FromStream(new MemoryStream(reader.ReadChildBinaryElement()));
            return true;
        }
    }

    public enum ShapeType
    {
        Rectangle,
        Ellipse,
        Line
    }

    /// <summary>
    /// A shape on a canvas: its kind, bounds relative to the canvas, transform and format.
    /// </summary>
    public class Shape : EntityBase
    {
        private ShapeType m_type;
        private RectangleF m_bounds;
        private Matrix m_transform = new Matrix();
        private ShapeFormat m_format;
        private string m_styleName;

        public Shape(IDocument doc)
            : base(doc)
        {
            m_format = ((Document)doc).CreateShapeFormatImpl();
            m_format.Owner = this;
        }

        public ShapeType ShapeType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public RectangleF Bounds
        {
            get { return m_bounds; }
            set { m_bounds = value; }
        }

        public Matrix Transform
        {
            get { return m_transform; }
            set { m_transform = value; }
        }

        public ShapeFormat ShapeFormat
        {
            get { return m_format; }
        }

        /// <summary>
        /// Gets or sets the name of the shape style whose format applies where this shape sets
        /// nothing.
        /// </summary>
        public string StyleName
        {
            get { return m_styleName; }
            set { m_styleName = value; }
        }

        /// <summary>
        /// Clones the shape into the document.
        /// </summary>
        public virtual Shape Clone(IDocument doc)
        {
            Shape shape = (Shape)MemberwiseClone();
            shape.SetDocument(doc);
            shape.m_transform = m_transform.Clone();
            shape.m_format = ((Document)doc).CreateShapeFormatImpl();
            shape.m_format.Owner = shape;
            shape.m_format.ImportContainer(m_format);
            return shape;
        }

        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("shape-format", m_format);
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("ShapeType", m_type);
            writer.WriteValue("X", m_bounds.X);
            writer.WriteValue("Y", m_bounds.Y);
            writer.WriteValue("width", m_bounds.Width);
            writer.WriteValue("height", m_bounds.Height);
            writer.WriteValue("Transform", string.Join(" ", Array.ConvertAll(m_transform.Elements, new Converter<float, string>(FloatToString))));
            if (m_styleName != null)
                writer.WriteValue("StyleName", m_styleName);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            m_type = (ShapeType)reader.ReadEnum("ShapeType", typeof(ShapeType));
            m_bounds = new RectangleF(reader.ReadFloat("X"), reader.ReadFloat("Y"), reader.ReadFloat("width"), reader.ReadFloat("height"));
            string[] m = reader.ReadString("Transform").Split(' ');
            m_transform = new Matrix(ToFloat(m[0]), ToFloat(m[1]), ToFloat(m[2]), ToFloat(m[3]), ToFloat(m[4]), ToFloat(m[5]));
            if (reader.HasAttribute("StyleName"))
                m_styleName = reader.ReadString("StyleName");
        }

        private static string FloatToString(float value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static float ToFloat(string value)
        {
            return float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A shape with text in it.
    /// </summary>
    public class TextShape : Shape
    {
        private string m_text = string.Empty;
        private CharacterFormat m_chFormat;

        public TextShape(IDocument doc)
            : base(doc)
        {
            m_chFormat = ((Document)doc).CreateCharacterFormatImpl();
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value == null ? string.Empty : value; }
        }

        public CharacterFormat CharacterFormat
        {
            get { return m_chFormat; }
        }

        public override Shape Clone(IDocument doc)
        {
            TextShape shape = (TextShape)base.Clone(doc);
            shape.m_chFormat = ((Document)doc).CreateCharacterFormatImpl();
            shape.m_chFormat.ImportContainer(m_chFormat);
            return shape;
        }

        protected internal override void InitXDLSHolder()
        {
            base.InitXDLSHolder();
            XDLSHolder.AddElement("character-format", m_chFormat);
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteValue("Text", m_text);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            m_text = reader.ReadString("Text");
        }
    }

    /// <summary>
    /// Shapes of a canvas, written as elements of their own kind.
    /// </summary>
    public class ShapeCollection : XDLSList
    {
        private Canvas m_owner;

        public ShapeCollection(Canvas owner)
            : base(new ArrayList(), "shape")
        {
            m_owner = owner;
        }

        public void Add(Shape shape)
        {
            Items.Add(shape);
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public Shape this[int index]
        {
            get { return (Shape)Items[index]; }
        }

        protected internal override object CreateItem(IXDLSContentReader reader)
        {
            if (reader.InnerReader.GetAttribute("Text") != null)
                return new TextShape(m_owner.Document);
            return new Shape(m_owner.Document);
        }
    }

    /// <summary>
    /// A drawing area of a given size holding shapes.
    /// </summary>
    public class Canvas : ParagraphItem, ILeafWidget
    {
        private SizeF m_size;
        private ShapeCollection m_shapes;

        public Canvas(IDocument doc)
            : base(doc)
        {
            m_shapes = new ShapeCollection(this);
        }

        public SizeF Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        public ShapeCollection Shapes
        {
            get { return m_shapes; }
        }

        /// <summary>
        /// Adds a shape of the given kind and bounds.
        /// </summary>
        public Shape AddShape(ShapeType type, RectangleF bounds)
        {
            Shape shape = new Shape(Document);
            shape.ShapeType = type;
            shape.Bounds = bounds;
            m_shapes.Add(shape);
            return shape;
        }

        /// <summary>
        /// Adds a rectangle shape holding the text.
        /// </summary>
        public TextShape AddTextShape(string text, RectangleF bounds)
        {
            TextShape shape = new TextShape(Document);
            shape.Text = text;
            shape.Bounds = bounds;
            m_shapes.Add(shape);
            return shape;
        }

        public override IParagraphItem Clone(IParagraph paragraph)
        {
            Canvas canvas = (Canvas)base.Clone(paragraph);
            canvas.m_shapes = new ShapeCollection(canvas);
            for (int i = 0; i < m_shapes.Count; i++)
                canvas.m_shapes.Add(m_shapes[i].Clone(canvas.Document));
            return canvas;
        }

        SizeF ILeafWidget.Measure(CustomGraphics graphics)
        {
            return m_size;
        }

        /// <summary>
        /// Draws each shape relative to the canvas' place.
        /// </summary>
        public override void Draw(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            for (int i = 0; i < m_shapes.Count; i++)
            {
                RectangleF bounds = m_shapes[i].Bounds;
                bounds.Offset(ltWidget.Bounds.Location);
                cg.DrawShape(m_shapes[i], bounds);
            }
        }

        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("shapes", m_shapes);
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("type", "Shape");
            writer.WriteValue("width", m_size.Width);
            writer.WriteValue("height", m_size.Height);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            m_size = new SizeF(reader.ReadFloat("width"), reader.ReadFloat("height"));
        }
    }

    /// <summary>
    /// Ends the page; what follows starts on a new one.
    /// </summary>
    public class PageBreak : ParagraphItem
    {
        public PageBreak(IDocument doc)
            : base(doc)
        {
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("type", "PageBreak");
        }
    }

    /// <summary>
    /// Marks where a named bookmark starts.
    /// </summary>
    public class BookmarkStart : ParagraphItem
    {
        private string m_name;

        public BookmarkStart(IDocument doc)
            : base(doc)
        {
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// The clone is the bookmark of its name in the paragraph's document.
        /// </summary>
        public override IParagraphItem Clone(IParagraph paragraph)
        {
            BookmarkStart start = (BookmarkStart)base.Clone(paragraph);
            paragraph.Document.Bookmarks.Add(new Bookmark(start));
            return start;
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("type", "BookmarkStart");
            writer.WriteValue("Name", m_name);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            m_name = reader.ReadString("Name");
            Document.Bookmarks.Add(new Bookmark(this));
        }
    }

    /// <summary>
    /// Marks where a named bookmark ends.
    /// </summary>
    public class BookmarkEnd : ParagraphItem
    {
        public BookmarkEnd(IDocument doc)
            : base(doc)
        {
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("type", "BookmarkEnd");
        }
    }

    /// <summary>
    /// A named bookmark of the document.
    /// </summary>
    public class Bookmark
    {
        private BookmarkStart m_start;

        public Bookmark(BookmarkStart start)
        {
            m_start = start;
        }

        public string Name
        {
            get { return m_start.Name; }
        }

        public BookmarkStart BookmarkStart
        {
            get { return m_start; }
        }
    }

    /// <summary>
    /// The document's bookmarks by name.
    /// </summary>
    public class BookmarkCollection
    {
        private Hashtable m_bookmarks = new Hashtable();

        public void Add(Bookmark bookmark)
        {
            m_bookmarks[bookmark.Name] = bookmark;
        }

        public Bookmark this[string name]
        {
            get { return (Bookmark)m_bookmarks[name]; }
        }
    }
}
