// Stand-in for outside code that this project cannot have (the PDF engine's document), written
// from its callers. The document keeps what the project gives it (settings, pages, templates,
// fields, annotations, outline, actions) and writes the file with iText in Save.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Web;
using iTextSharp.text.pdf;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf
{
    /// <summary>
    /// Collects a PDF document's pages, viewer preferences, information, security, actions,
    /// outline, templates and form, and writes the file with iText only when Save is called.
    /// Drawing added to a page's graphics, such as the links from CreateTextLink, is held as
    /// delegates. Those delegates run later in GetBytes against a PDFWriteContext that carries the
    /// writer, the direct content, the page height and the page number. GetBytes applies
    /// encryption, viewer flags and the compression level before the document opens. It then writes
    /// the pages in order, each followed by the templates that are on it, and adds the open action
    /// and the outline. After closing, the bytes are rewritten uncompressed through PdfStamper with
    /// the same security when compression is None, and each signature field then signs the result
    /// in turn with the owner password bytes.
    /// </summary>
    public class PDFMargins
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;
    }

    public interface IPDFPage
    {
        PageOrientation Orientation { get; set; }
        SizeF Size { get; set; }
        PDFMargins Margins { get; }
        IPDFGraphics Graphics { get; }
    }

    /// <summary>
    /// A page: its size and orientation, and the drawing recorded for it.
    /// </summary>
    public class PDFPage : IPDFPage
    {
        private PageOrientation m_orientation = PageOrientation.Portrait;
        private SizeF m_size = new SizeF(595, 842);
        private PDFMargins m_margins = new PDFMargins();
        private PDFGraphics m_graphics = new PDFGraphics();
        private int m_index;

        internal PDFPage(int index)
        {
            m_index = index;
        }

        public PageOrientation Orientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
        }

        public SizeF Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        public PDFMargins Margins
        {
            get { return m_margins; }
        }

        public IPDFGraphics Graphics
        {
            get { return m_graphics; }
        }

        /// <summary>
        /// Gets the page's number, from 1.
        /// </summary>
        public int Number
        {
            get { return m_index + 1; }
        }

        /// <summary>
        /// Gets the size as written, the orientation applied.
        /// </summary>
        public SizeF ActualSize
        {
            get
            {
                float small = Math.Min(m_size.Width, m_size.Height);
                float large = Math.Max(m_size.Width, m_size.Height);
                return m_orientation == PageOrientation.Landscape ? new SizeF(large, small) : m_size;
            }
        }
    }

    /// <summary>
    /// How a viewer shows the document.
    /// </summary>
    public class ViewerPreferences
    {
        public bool CenterWindow;
        public ColorSpace ColorSpace = ColorSpace.RGB;
        public bool DisplayDocTitle;
        public bool FitWindow;
        public bool HideMenuBar;
        public bool HideToolbar;
        public bool HideWindowUI;
        public FullScreenBehavior NonFullScreenBehavior = FullScreenBehavior.UseNone;
        /// <summary>Seconds each page is shown in a presentation; 0 for none.</summary>
        public int PageDuration;
        public PageLayout PageLayout = PageLayout.SinglePage;
        public PageMode PageMode = PageMode.UseNone;
        public PageScalingMode PageScaling = PageScalingMode.AppDefault;
        public TextDirection TextDirection = TextDirection.L2R;

        public void CopyTo(ViewerPreferences target)
        {
            target.CenterWindow = CenterWindow;
            target.ColorSpace = ColorSpace;
            target.DisplayDocTitle = DisplayDocTitle;
            target.FitWindow = FitWindow;
            target.HideMenuBar = HideMenuBar;
            target.HideToolbar = HideToolbar;
            target.HideWindowUI = HideWindowUI;
            target.NonFullScreenBehavior = NonFullScreenBehavior;
            target.PageDuration = PageDuration;
            target.PageLayout = PageLayout;
            target.PageMode = PageMode;
            target.PageScaling = PageScaling;
            target.TextDirection = TextDirection;
        }

        internal void Apply(PdfWriter writer)
        {
            int flags = 0;
            if (HideToolbar) flags |= PdfWriter.HideToolbar;
            if (HideMenuBar) flags |= PdfWriter.HideMenubar;
            if (HideWindowUI) flags |= PdfWriter.HideWindowUI;
            if (FitWindow) flags |= PdfWriter.FitWindow;
            if (CenterWindow) flags |= PdfWriter.CenterWindow;
            if (DisplayDocTitle) flags |= PdfWriter.DisplayDocTitle;
            if (PageScaling == PageScalingMode.None) flags |= PdfWriter.PrintScalingNone;
            flags |= TextDirection == TextDirection.R2L ? PdfWriter.DirectionR2L : PdfWriter.DirectionL2R;
            switch (PageLayout)
            {
                case PageLayout.OneColumn: flags |= PdfWriter.PageLayoutOneColumn; break;
                case PageLayout.TwoColumnLeft: flags |= PdfWriter.PageLayoutTwoColumnLeft; break;
                case PageLayout.TwoColumnRight: flags |= PdfWriter.PageLayoutTwoColumnRight; break;
                default: flags |= PdfWriter.PageLayoutSinglePage; break;
            }
            switch (PageMode)
            {
                case PageMode.UseOutlines: flags |= PdfWriter.PageModeUseOutlines; break;
                case PageMode.UseThumbs: flags |= PdfWriter.PageModeUseThumbs; break;
                case PageMode.FullScreen: flags |= PdfWriter.PageModeFullScreen; break;
                case PageMode.UseOC: flags |= PdfWriter.PageModeUseOC; break;
                case PageMode.UseAttachments: flags |= PdfWriter.PageModeUseAttachments; break;
                default: flags |= PdfWriter.PageModeUseNone; break;
            }
            switch (NonFullScreenBehavior)
            {
                case FullScreenBehavior.UseOutlines: flags |= PdfWriter.NonFullScreenPageModeUseOutlines; break;
                case FullScreenBehavior.UseThumbs: flags |= PdfWriter.NonFullScreenPageModeUseThumbs; break;
                case FullScreenBehavior.UseOC: flags |= PdfWriter.NonFullScreenPageModeUseOC; break;
                default: flags |= PdfWriter.NonFullScreenPageModeUseNone; break;
            }
            writer.ViewerPreferences = flags;
        }
    }

    /// <summary>
    /// The document's information dictionary.
    /// </summary>
    public class PDFDocumentProperties
    {
        public string Title;
        public string Author;
        public string Subject;
        public string Keywords;
        public string Producer;
        public DateTime CreationDate = DateTime.Now;
    }

    /// <summary>
    /// Passwords, permissions and key length; nothing is encrypted without a password.
    /// </summary>
    public class PDFSecurity
    {
        public string OwnerPassword;
        public string UserPassword;
        public bool AllowAssembleDocument = true;
        public bool AllowCopyContent = true;
        public bool AllowEditAnnotations = true;
        public bool AllowEditContent = true;
        public bool AllowFillFormFields = true;
        public bool AllowPrint = true;
        public EncryptionKeyLength KeyLength = EncryptionKeyLength.Key40Bit;
        private byte[] m_randomOwner;

        internal bool IsEncrypted
        {
            get { return !string.IsNullOrEmpty(OwnerPassword) || !string.IsNullOrEmpty(UserPassword); }
        }

        internal void Apply(PdfWriter writer)
        {
            if (IsEncrypted)
                writer.SetEncryption(UserBytes, OwnerBytes, Permissions, Strength);
        }

        internal void Apply(PdfStamper stamper)
        {
            if (IsEncrypted)
                stamper.SetEncryption(UserBytes, OwnerBytes, Permissions, Strength);
        }

        private byte[] UserBytes
        {
            get { return System.Text.Encoding.ASCII.GetBytes(UserPassword == null ? string.Empty : UserPassword); }
        }

        /// <summary>
        /// Gets the password that opens the written file for changes; with no owner password, a
        /// random one made once, as iText would make it, so that the file can be changed again.
        /// </summary>
        internal byte[] OwnerBytes
        {
            get
            {
                if (!IsEncrypted)
                    return null;
                if (!string.IsNullOrEmpty(OwnerPassword))
                    return System.Text.Encoding.ASCII.GetBytes(OwnerPassword);
                if (m_randomOwner == null)
                    m_randomOwner = Guid.NewGuid().ToByteArray();
                return m_randomOwner;
            }
        }

        private int Strength
        {
            get { return KeyLength == EncryptionKeyLength.Key128Bit ? PdfWriter.STANDARD_ENCRYPTION_128 : PdfWriter.STANDARD_ENCRYPTION_40; }
        }

        private int Permissions
        {
            get
            {
                int permissions = 0;
                if (AllowPrint) permissions |= PdfWriter.AllowPrinting;
                if (AllowEditContent) permissions |= PdfWriter.AllowModifyContents;
                if (AllowCopyContent) permissions |= PdfWriter.AllowCopy;
                if (AllowEditAnnotations) permissions |= PdfWriter.AllowModifyAnnotations;
                if (AllowFillFormFields) permissions |= PdfWriter.AllowFillIn;
                if (AllowAssembleDocument) permissions |= PdfWriter.AllowAssembly;
                return permissions;
            }
        }
    }

    /// <summary>
    /// The engine's document.
    /// </summary>
    public class PDFDocument
    {
        #region Fields
        private static int s_nameCounter;
        private ArrayList m_pages = new ArrayList();
        private PDFFontCollection m_fonts = new PDFFontCollection();
        private ViewerPreferences m_viewerPreferences = new ViewerPreferences();
        private CompressionLevel m_compression = CompressionLevel.Normal;
        private PDFDocumentProperties m_properties = new PDFDocumentProperties();
        private PDFSecurity m_security = new PDFSecurity();
        private PDFActions m_actions = new PDFActions();
        private PDFOutlineCollection m_bookmarks = new PDFOutlineCollection();
        private PDFTemplateAreaCollection m_templates = new PDFTemplateAreaCollection();
        private PDFAcroForm m_form = new PDFAcroForm();
        #endregion

        public PDFDocument()
        {
            CreatePage();
        }

        #region Properties
        public IPDFFontCollection Fonts
        {
            get { return m_fonts; }
        }

        public IPDFPage LastPage
        {
            get { return (IPDFPage)m_pages[m_pages.Count - 1]; }
        }

        public ViewerPreferences ViewerPreferences
        {
            get { return m_viewerPreferences; }
        }

        public CompressionLevel Compression
        {
            get { return m_compression; }
            set { m_compression = value; }
        }

        public PDFDocumentProperties Properties
        {
            get { return m_properties; }
        }

        public PDFSecurity Security
        {
            get { return m_security; }
        }

        public PDFActions Actions
        {
            get { return m_actions; }
        }

        /// <summary>
        /// Gets the top-level outline entries.
        /// </summary>
        public PDFOutlineCollection Bookmarks
        {
            get { return m_bookmarks; }
        }

        public PDFTemplateAreaCollection Templates
        {
            get { return m_templates; }
        }

        public PDFAcroForm Form
        {
            get { return m_form; }
        }
        #endregion

        #region Methods
        public IPDFPage CreatePage()
        {
            PDFPage page = new PDFPage(m_pages.Count);
            m_pages.Add(page);
            return page;
        }

        /// <summary>
        /// Gives a field name that no other call in the process gives.
        /// </summary>
        public string GenerateName()
        {
            return "field" + System.Threading.Interlocked.Increment(ref s_nameCounter);
        }

        public IPDFAction CreatePDFAction(PDFActionType actionType)
        {
            return new PDFGeneralAction(actionType);
        }

        public IPDFDestination CreateDestination(IPDFPage page, PointF location)
        {
            return new PDFDestination(page, location);
        }

        /// <summary>
        /// Adds a link on the page, in the bounds, that goes to the destination.
        /// </summary>
        public void CreateTextLink(IPDFPage page, IPDFDestination destination, RectangleF bounds)
        {
            page.Graphics.Add(delegate(PDFWriteContext c)
            {
                PDFPage target = (PDFPage)destination.Page;
                PdfDestination dest = new PdfDestination(PdfDestination.XYZ, destination.Location.X, target.ActualSize.Height - destination.Location.Y, 0);
                dest.AddPage(c.Writer.GetPageReference(target.Number));
                iTextSharp.text.Rectangle r = c.ToPdfRectangle(bounds);
                PdfAnnotation link = new PdfAnnotation(c.Writer, r.Left, r.Bottom, r.Right, r.Top, new iTextSharp.text.pdf.PdfAction());
                link.Remove(PdfName.A);
                link.Put(PdfName.Subtype, PdfName.Link);
                link.Put(PdfName.Dest, dest);
                c.Writer.AddAnnotation(link);
            });
        }

        public IPDFGraphicState CreateGraphicState()
        {
            return new PDFGraphicState();
        }

        public PDFTransparency CreateTransparency(int opacity, BlendMode mode)
        {
            return new PDFTransparency(opacity, mode);
        }

        public PDFGradientBrush CreateGradientBrush(Color start, Color end, System.Drawing.Drawing2D.LinearGradientMode mode)
        {
            return new PDFGradientBrush(start, end, mode);
        }

        public void Save(string fileName)
        {
            File.WriteAllBytes(fileName, GetBytes());
        }

        public void Save(Stream stream)
        {
            byte[] data = GetBytes();
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Writes the PDF into the response, shown in the browser or offered as a download.
        /// </summary>
        public void Save(string fileName, HttpResponse response, HttpReadType type)
        {
            byte[] data = GetBytes();
            response.ClearContent();
            response.ContentType = "application/pdf";
            response.AddHeader("Content-Disposition", (type == HttpReadType.Open ? "inline" : "attachment") + "; filename=" + fileName);
            response.OutputStream.Write(data, 0, data.Length);
        }

        public void Close()
        {
            m_pages.Clear();
        }

        /// <summary>
        /// Writes the whole document with iText.
        /// </summary>
        private byte[] GetBytes()
        {
            MemoryStream stream = new MemoryStream();
            iTextSharp.text.Document doc = new iTextSharp.text.Document();
            PdfWriter writer = PdfWriter.GetInstance(doc, stream);
            m_security.Apply(writer);
            m_viewerPreferences.Apply(writer);
            // The CompressionLevel setter of iTextSharp.LGPLv2.Core 3.8.1 tests the level it
            // replaces instead of the new one, so it never takes a level; the field is set.
            typeof(PdfWriter).GetField("compressionLevel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(writer, GetCompressionLevel());
            if (!string.IsNullOrEmpty(m_properties.Title)) doc.AddTitle(m_properties.Title);
            if (!string.IsNullOrEmpty(m_properties.Author)) doc.AddAuthor(m_properties.Author);
            if (!string.IsNullOrEmpty(m_properties.Subject)) doc.AddSubject(m_properties.Subject);
            if (!string.IsNullOrEmpty(m_properties.Keywords)) doc.AddKeywords(m_properties.Keywords);
            if (!string.IsNullOrEmpty(m_properties.Producer)) doc.AddProducer(m_properties.Producer);
            doc.AddCreationDate(m_properties.CreationDate);
            for (int i = 0; i < m_pages.Count; i++)
            {
                PDFPage page = (PDFPage)m_pages[i];
                SizeF size = page.ActualSize;
                doc.SetPageSize(new iTextSharp.text.Rectangle(size.Width, size.Height));
                if (i == 0)
                {
                    doc.Open();
                    if (!string.IsNullOrEmpty(m_properties.Producer))
                        writer.Info.Put(PdfName.Producer, new PdfString(m_properties.Producer, PdfObject.TEXT_UNICODE));
                    writer.Info.Put(PdfName.Creationdate, new PdfDate(m_properties.CreationDate));
                }
                else
                    doc.NewPage();
                writer.PageEmpty = false;
                if (m_viewerPreferences.PageDuration > 0)
                    writer.Duration = m_viewerPreferences.PageDuration;
                PDFWriteContext context = new PDFWriteContext();
                context.Writer = writer;
                context.Content = writer.DirectContent;
                context.Height = size.Height;
                context.ColorSpace = m_viewerPreferences.ColorSpace;
                context.PageNumber = i + 1;
                ((PDFGraphics)page.Graphics).Write(context);
                for (int t = 0; t < m_templates.Count; t++)
                {
                    if (m_templates[t].IsOnPage(i + 1))
                        m_templates[t].Write(context, writer, size);
                }
            }
            if (m_actions.Open != null)
                writer.SetOpenAction(((PDFGeneralAction)m_actions.Open).ToPdfAction(writer));
            m_bookmarks.Write(writer, writer.RootOutline);
            doc.Close();
            byte[] data = stream.ToArray();
            if (m_compression == CompressionLevel.None)
                data = Decompress(data);
            foreach (PDFSignatureField signature in m_form.Signatures)
                data = signature.Sign(data, m_security.OwnerBytes);
            return data;
        }

        /// <summary>
        /// Rewrites the deflated streams uncompressed: iText deflates them even at level 0.
        /// Images, whose data is predicted before it is deflated, stay as they are.
        /// </summary>
        private byte[] Decompress(byte[] data)
        {
            PdfReader reader = new PdfReader(data, m_security.OwnerBytes);
            for (int i = 1; i < reader.XrefSize; i++)
            {
                PrStream content = reader.GetPdfObject(i) as PrStream;
                if (content != null && PdfName.Flatedecode.Equals(content.Get(PdfName.Filter)) && content.Get(PdfName.Decodeparms) == null)
                    content.SetData(PdfReader.GetStreamBytes(content), false);
            }
            MemoryStream stream = new MemoryStream();
            PdfStamper stamper = new PdfStamper(reader, stream);
            m_security.Apply(stamper);
            stamper.Close();
            return stream.ToArray();
        }

        private int GetCompressionLevel()
        {
            switch (m_compression)
            {
                case CompressionLevel.None:
                    return PdfStream.NO_COMPRESSION;
                case CompressionLevel.BestSpeed:
                    return PdfStream.BEST_SPEED;
                case CompressionLevel.Best:
                    return PdfStream.BEST_COMPRESSION;
            }
            return PdfStream.DEFAULT_COMPRESSION;
        }
        #endregion
    }
}
