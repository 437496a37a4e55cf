using System;

using Syncfusion.Pdf;
using Syncfusion.DLS;
using Syncfusion.DLS.XML;
using Syncfusion.Pdf.Shared;


namespace Syncfusion.Pdf.DLS
{

	#region PDFTemplateArea

	/// <summary>
	/// Represents a body, header and footer of PDF document.
	/// </summary>
    public class PDFTemplateArea : XDLSSerializableBase
    {
		#region Fields

		/// <summary>
		/// Outer template area.
		/// </summary>
        private Pdf.PDFTemplateArea m_box;

		/// <summary>
		/// Canvas of the printable area.
		/// </summary>
        private PDFCanvas m_canvas;

		/// <summary>
		/// Defines how to dock body or footer or header relatively of page.
		/// </summary>
        private PDFDockStyle m_dock = PDFDockStyle.None;

		/// <summary>
		/// Defines the bounds of area
		/// </summary>
        private System.Drawing.RectangleF m_bounds;

		/// <summary>
		/// True if template area must be draw in background view; otherwise, False.
		/// </summary>
        private bool m_background = false;

        /// <summary>
        /// True if template must be foreground.
        /// </summary>
        private bool m_foreground = true;

        /// <summary>
        /// True if odd state is enabled.
        /// </summary>
        private bool m_odd = true;

        /// <summary>
        /// True if even state is enabled.
        /// </summary>
        private bool m_even = true;

        /// <summary>
        /// Alignment of the Template.
        /// </summary>
        private AlignmentStyle m_alignment = AlignmentStyle.None;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the canvas of the page region.
		/// </summary>
		public PDFCanvas Canvas
		{
			get
			{
                if (m_canvas == null)
                {
                    // Created on first use from the owning document; the constructor taking
                    // Document sets it eagerly, the others create it here when first touched.
                    m_canvas = new PDFCanvas(PDFDocument);
                }

                return m_canvas;
			}
		}

		/// <summary>
		/// Defines how to dock body or footer or header relatively of page.
        /// <para>The default is <see cref="PDFDockStyle.None"/>.</para>
		/// </summary>
		public PDFDockStyle Dock
		{
			get
			{
				return this.m_dock;
			}
			set
			{
                if (m_dock != value)
                {
                    m_dock = value;
                }
			}
		}

        /// <summary>
        /// Gets or sets the bounds of the area.
        /// </summary>
        /// <value>The bounds.</value>
        public System.Drawing.RectangleF Bounds
		{
			get
			{
                return m_bounds;
			}
			set
			{
                if (m_bounds != value)
                {
                    m_bounds = value;
                    // The canvas is sized to the new bounds so drawing matches the area; this
                    // dereferences m_canvas directly, so the canvas must already exist before
                    // Bounds is set.
                    m_canvas.Size = m_bounds.Size;
                }
			}
		}

        /// <summary>
        /// True if template must be foreground.
        /// </summary>
        /// <value><c>true</c> if foreground; otherwise, <c>false</c>.</value>
        public bool Foreground
        {
            get
            {
                return m_foreground;
            }
            set
            {
                m_foreground = value;
            }
        }

		/// <summary>
        /// True if area must be draw in background view; otherwise, False.
        /// <para>The default is <c>False</c>.</para>
		/// </summary>
        /// <value><c>true</c> if background; otherwise, <c>false</c>.</value>
        public System.Boolean Background
        {
			get
			{
                return m_background;
			}
			set
			{
                m_background = value;
			}
		}

		/// <summary>
		/// Gets or sets the size of the page region.
		/// </summary>
		public System.Drawing.SizeF Size
		{
			get
			{
                return m_bounds.Size;
			}
			set
			{
                if (m_bounds.Size != value)
                {
                    m_bounds.Size = value;
                    // Keeps the canvas size in step with the bounds size; like Bounds, it relies
                    // on m_canvas having been created already.
                    m_canvas.Size = value;
                }
			}
		}

        /// <summary>
        /// True if body or header or footer must be draw on odd pages.
        /// <para>The default is <c>True</c>.</para>
        /// </summary>
        /// <value><c>true</c> if odd; otherwise, <c>false</c>.</value>
        public bool Odd
        {
            get
            {
                return m_odd;
            }
            set
            {
                if (m_odd != value)
                {
                    m_odd = value;
                }
            }
        }

        /// <summary>
        /// True if body or header or footer must be draw on even pages.
        /// <para>The default is <c>True</c>.</para>
        /// </summary>
        /// <value><c>true</c> if even; otherwise, <c>false</c>.</value>
        public bool Even
        {
            get
            {
                return m_even;
            }
            set
            {
                if (m_even != value)
                {
                    m_even = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Alignment.
        /// </summary>
        /// <value>The alignment.</value>
        public AlignmentStyle Alignment
        {
            get
            {
                return m_alignment;
            }
            set
            {
                if (m_alignment != value)
                {
                    m_alignment = value;
                }
            }
        }

        /// <summary>
        /// Gets a template of the PDF document.
        /// </summary>
        /// <value>The template.</value>
        internal IPDFTemplate Template
		{ 
			get
			{
                return m_box.Template;
			}
		}

        /// <summary>
        /// Gets a PDF box of the templates.
        /// </summary>
        /// <value>The box.</value>
        internal Pdf.PDFTemplateArea Box
        {
			get
			{
                return m_box;
			}
			set
			{
                m_box = value;
			}
		}

        private PDFLogicDocument PDFDocument
        {
            get
            {
                return Document as PDFLogicDocument;
            }
        }
		#endregion

        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFTemplateArea"/> class.
        /// </summary>
        internal PDFTemplateArea(Document doc)
            : base(doc)
        {
            this.m_canvas = new PDFCanvas(doc);
        }

        internal PDFTemplateArea(PDFLogicDocument doc, System.Drawing.SizeF size)
            : base(doc)
        {
            // Touching Canvas first forces the lazy canvas to exist, because the Bounds setter
            // below writes to m_canvas directly.
            this.Canvas.Size = size;
            // The area starts at the origin, so a size of 200 x 50 gives bounds (0, 0, 200, 50).
            this.Bounds = new System.Drawing.RectangleF(System.Drawing.PointF.Empty, size);
        }

        internal PDFTemplateArea(PDFLogicDocument doc, System.Drawing.RectangleF rect)
            : base(doc)
        {
            // Canvas is created before Bounds is assigned, for the same reason as in the size
            // constructor.
            this.Canvas.Size = rect.Size;
            this.Bounds = rect;
        }
        #endregion
        #region Methods
        
        /// <summary>
        /// Create a PDFTemplateArea from PDFTemplateArea.
        /// </summary>
        /// <param name="doc">The PDF logic document.</param>
        /// <returns>Returns a cloned object of PDFTemplateArea.</returns>
        public PDFTemplateArea Clone(PDFLogicDocument doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            // Bounds, the flag values and the canvas's shapes are copied; Box is not, it is made
            // when the clone is drawn.
            PDFTemplateArea area = new PDFTemplateArea(doc, this.Bounds);
            for (int i = 0; i < m_canvas.Shapes.Count; i++)
                area.Canvas.Shapes.Add(m_canvas.Shapes[i].Clone(doc));
            area.Background = this.Background;
            area.Dock = this.Dock;
            area.Foreground = this.Foreground;
            area.Odd = this.Odd;
            area.Even = this.Even;
            area.Alignment = this.Alignment;
            return area;
        }
        #endregion

        #region XDLSSerializableBase methods
        /// <summary>
        /// Inits the XDLS holder.
        /// </summary>
        protected override void InitXDLSHolder()
        {
            base.InitXDLSHolder();
            // The canvas is serialized as the child element "shape".
            this.XDLSHolder.AddElement("shape", this.m_canvas);
        }

        /// <summary>
        /// Writes the XML attributes.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);
            // Attribute names here must match those read back in ReadXmlAttributes, including the
            // lower-case "width" and "height".
            writer.WriteValue("Dock", this.Dock);
            writer.WriteValue("X", this.Bounds.Location.X);
            writer.WriteValue("Y", this.Bounds.Location.Y);
            writer.WriteValue("width", this.Bounds.Width);
            writer.WriteValue("height", this.Bounds.Height);
            writer.WriteValue("Foreground", this.Foreground);
            writer.WriteValue("Background", this.Background);
            writer.WriteValue("Odd", this.Odd);
            writer.WriteValue("Even", this.Even);
            writer.WriteValue("Alignment", this.Alignment);
        }

        /// <summary>
        /// Reads the XML attributes.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);

            // Fields are written straight to m_bounds so the canvas is not resized while reading;
            // an absent attribute leaves that coordinate or dimension at zero.
            this.m_bounds = System.Drawing.RectangleF.Empty;
            System.Drawing.PointF location = System.Drawing.PointF.Empty;
            if (reader.HasAttribute("X"))
            {
                location.X = reader.ReadFloat("X"); 
            }
           
            if (reader.HasAttribute("Y"))
            {
                location.Y = reader.ReadFloat("Y");
            }
                
            if (reader.HasAttribute("width"))
            {
                this.m_bounds.Width = reader.ReadFloat("width");
            }
                
            if (reader.HasAttribute("height"))
            {
                this.m_bounds.Height = reader.ReadFloat("height");
            }

            // The location is applied after width and height, because setting Location on a
            // RectangleF keeps its size.
            this.m_bounds.Location = location;
            // Flags absent from the XML keep their current values rather than resetting to
            // defaults.
            if (reader.HasAttribute("Foreground"))
            {
                this.Foreground = reader.ReadBoolean("Foreground");
            }

            if (reader.HasAttribute("Background"))
            {
                this.Background = reader.ReadBoolean("Background");
            }

            if (reader.HasAttribute("Odd"))
            {
                this.Odd = reader.ReadBoolean("Odd");
            }

            if (reader.HasAttribute("Even"))
            {
                this.Even = reader.ReadBoolean("Even");
            }

            if (reader.HasAttribute("Dock"))
            {
                this.Dock = (PDFDockStyle)reader.ReadEnum("Dock", typeof(PDFDockStyle));
            }

            if (reader.HasAttribute("Alignment"))
            {
                this.Alignment = (AlignmentStyle)reader.ReadEnum("Alignment", typeof(AlignmentStyle));
            }
        }
        #endregion
    }
	#endregion
}
