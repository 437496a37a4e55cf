/*
 * Represents a digital signature field inline in a paragraph: a certificate, signing details
 * (reason, location, contact info, visual effects), a fixed size and three appearance canvases.
 * Layout reports the stored size. Drawing first lets PDFCustomGraphics draw the signature and then
 * draws each existing canvas over the same widget. Serialization writes the details as attributes
 * and the certificate only as its serial number. Reading stages the details in a temporary array
 * and applies them once that serial number is matched in the document's certificate store, so
 * attributes must be read before content.
 */
using System;
using System.Drawing;
using Syncfusion.Pdf.Shared;
using Syncfusion.Pdf.Graphics;
using Syncfusion.DLS;
using Syncfusion.DLS.XML;
using Syncfusion.Layouting;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Signature field. It holds a certificate and three appearance canvases (normal, rollover and
    /// down), each drawn as the field's look in its own state.
    /// </summary>
    public class PDFDigitalSignature : ParagraphItem, ILeafWidget
    {
        /// <summary>
        /// Measure returns this as it stands; it is SizeF.Empty for the IDocument constructor until
        /// width and height are read from XML.
        /// </summary>
        SizeF m_size;
        PDFCanvas m_normalCanvas;
        PDFCanvas m_rolloverCanvas;
        PDFCanvas m_downCanvas;
        /// <summary>
        /// Holds Reason, VisualEffects, Location and ContactInfo at indexes 0 to 3 between
        /// ReadXmlAttributes and ReadXmlContent, and is cleared once the certificate is found.
        /// </summary>
        object[] m_tmpProperties;

        string m_reason;
        AnnotationFlags m_visualEffects = AnnotationFlags.None;

        IPDFCertificate m_cert = null;
        string m_location;
        string m_contactInfo;

        #region Properties

        public string Reason
        {
            get { return m_reason; }
            set
            {
                m_reason = value;
            }
        }
        public AnnotationFlags VisualEffects
        {
            get { return m_visualEffects; }
            set
            {
                m_visualEffects = value;

            }
        }

        public IPDFCertificate Certificate
        {
            get { return m_cert; }
        }

        public string Location
        {
            get { return m_location; }
            set
            {
                m_location = value;

            }
        }
        public string ContactInfo
        {
            get { return m_contactInfo; }
            set
            {
                m_contactInfo = value;

            }
        }

        /// <summary>
        /// The certificate constructor creates no canvases, so each getter creates its canvas on
        /// first access; Draw skips any canvas that is still null.
        /// </summary>
        public PDFCanvas Normal
        {
            get
            {
                if (m_normalCanvas == null)
                {
                    m_normalCanvas = new PDFCanvas(Document as Document);
                }
                return m_normalCanvas;
            }
        }
        public PDFCanvas Rollover
        {
            get
            {
                if (m_rolloverCanvas == null)
                {
                    m_rolloverCanvas = new PDFCanvas(Document as Document);
                }
                return m_rolloverCanvas;
            }
        }
        public PDFCanvas Down
        {
            get
            {
                if (m_downCanvas == null)
                {
                    m_downCanvas = new PDFCanvas(Document as Document);
                }
                return m_downCanvas;
            }
        }
        #endregion

        #region Contructor

        /// <summary>
        /// Creates all three canvases up front, so InitXDLSHolder registers real objects, and
        /// leaves the certificate null until ReadXmlContent sets it.
        /// </summary>
        protected internal PDFDigitalSignature(IDocument doc)
            : base(doc)
        {
            m_normalCanvas = new PDFCanvas(Document as Document);
            m_rolloverCanvas = new PDFCanvas(Document as Document);
            m_downCanvas = new PDFCanvas(Document as Document);
            m_size = SizeF.Empty;
        }
        public PDFDigitalSignature(IPDFCertificate cert, SizeF size, IParagraph paragraph)
            : base((paragraph as Paragraph).Document)
        {
            if (cert == null)
            {
                throw new ArgumentNullException("cert");
            }
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }
            // Keeps the result of Clone, cast to PDFCertificate, rather than the caller's
            // instance.
            m_cert = cert.Clone() as PDFCertificate;
            m_size = size;
        }
        #endregion
        public override IParagraphItem Clone(IParagraph paragraph)
        {
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }
            // The shallow copy starts with the same certificate reference and canvases as this
            // one; the canvases are then replaced with clones bound to the new paragraph.
            PDFDigitalSignature sign = (PDFDigitalSignature)this.MemberwiseClone();
            sign.SetOwnerParagraph(paragraph as Paragraph, this.m_iStartIndex);

            this.Certificate.Clone();
            sign.ContactInfo = this.ContactInfo;
            sign.Location = this.Location;
            sign.Reason = Reason;
            sign.VisualEffects = this.VisualEffects;

            if (this.m_normalCanvas != null)
            {
                sign.m_normalCanvas =(PDFCanvas) this.m_normalCanvas.Clone(paragraph);
            }

            if (this.m_rolloverCanvas != null)
            {
                sign.m_rolloverCanvas =(PDFCanvas) this.m_rolloverCanvas.Clone(paragraph);
            }

            if (this.m_downCanvas != null)
            {
                sign.m_downCanvas = (PDFCanvas)this.m_downCanvas.Clone(paragraph);
            }
            return sign;
        }

        /// <summary>
        /// Registers the three canvases as child elements under these names, passing null for any
        /// canvas not yet requested when the certificate constructor was used.
        /// </summary>
        protected override void InitXDLSHolder()
        {
            base.InitXDLSHolder();
            base.XDLSHolder.AddElement("NormalCanvas", m_normalCanvas);
            base.XDLSHolder.AddElement("RolloverCanvas", m_rolloverCanvas);
            base.XDLSHolder.AddElement("DownCanvas", m_downCanvas);
        }

        #region Xml Serialization
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteValue("type", "DigitalSignature");
            // The certificate is not an attribute; WriteXmlContent stores only its serial number.
            writer.WriteValue("width", this.m_size.Width);
            writer.WriteValue("height", this.m_size.Height);
            writer.WriteValue("Reason", this.Reason);
            writer.WriteValue("VisualEffects", this.VisualEffects);
            writer.WriteValue("Location", this.Location);
            writer.WriteValue("ContactInfo", this.ContactInfo);
        }

        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);

            if (reader.HasAttribute("width"))
            {
                m_size.Width = reader.ReadFloat("width");
            }
            if (reader.HasAttribute("height"))
            {
                m_size.Height = reader.ReadFloat("height");
            }

            // Details are staged instead of assigned because they are applied only once the
            // certificate is matched; an absent attribute leaves its slot null.
            m_tmpProperties = new object[4];

            if (reader.HasAttribute("Reason"))
            {
                this.m_tmpProperties[0] = reader.ReadString("Reason");
            }
            if (reader.HasAttribute("VisualEffects"))
            {
                this.m_tmpProperties[1] = (AnnotationFlags)reader.ReadEnum("VisualEffects", typeof(AnnotationFlags));
            }
            if (reader.HasAttribute("Location"))
            {
                this.m_tmpProperties[2] = reader.ReadString("Location");
            }
            if (reader.HasAttribute("ContactInfo"))
            {
                this.m_tmpProperties[3] = reader.ReadString("ContactInfo");
            }
        }

        protected override void WriteXmlContent(IXDLSContentWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            base.WriteXmlContent(writer);

            // Only the serial number is stored, so the same certificate must be in the reading
            // document's store for the element to load.
            writer.WriteChildBinaryElement("CertificateID", this.Certificate.SerialNumber);
        }

        protected override bool ReadXmlContent(IXDLSContentReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }     
            
            bool result = base.ReadXmlContent(reader);
            // The document must be a PDFLogicDocument, because its Security supplies the
            // certificate store.
            PDFLogicDocument doc = Document as PDFLogicDocument;
            bool found = false;
            // Other child tags fall through with the base result.
            if (reader.TagName == "CertificateID")
            {
                result = true;
                byte[] sigValue = reader.ReadChildBinaryElement();
                if (sigValue != null && sigValue.Length > 0)
                {
                    // The store is disposed when the lookup ends; a null or empty serial number
                    // skips the lookup and leads straight to the exception below.
                    using(IPDFCertificateStore store  = doc.Security.GetCertificateStore())
                    {
                        IPDFCertificate cert= store.FindBySerialID(sigValue);
                        if (cert != null)
                        {
                            m_cert = cert.Clone() as PDFCertificate;
                            found = true;
                            // Reason, Location and ContactInfo take their staged values even when
                            // those are null, so an absent attribute clears any earlier value.
                            this.Reason = (string)this.m_tmpProperties[0];
                            // VisualEffects keeps its value when the attribute was absent.
                            if (this.m_tmpProperties[1] != null)
                                this.VisualEffects =(AnnotationFlags)this.m_tmpProperties[1];
                            this.Location = (string)this.m_tmpProperties[2];
                            this.ContactInfo =(string)this.m_tmpProperties[3];
                            m_tmpProperties = null;
                        }
                    }
                }
                // Reached with found still false when the serial number is empty or matches no
                // certificate in the store, so loading fails instead of keeping a signature
                // without a certificate.
                if (!found)
                {
                    throw new ArgumentException("Can't find valid certificate from Xml data.");
                }
            }

            return result;
        }
        #endregion

        protected override void CreateLayoutInfo()
        {
            m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Horizontal);
        }

        #region ILeafWidget Members
        SizeF ILeafWidget.Measure(CustomGraphics graphics)
        {
            // No measuring takes place; the stored size is returned whatever the graphics.
            return m_size;
        }
        #endregion

        #region IWidget Members
        /// <summary>
        /// The signature is drawn first, and each canvas is then drawn into the appearance of its
        /// state (normal, rollover, down), which the signature field hands it.
        /// </summary>
        void IWidget.Draw(CustomGraphics cg, LayoutedWidget ltWidget)
        {
           (cg as PDFCustomGraphics).DrawSignature(this, ltWidget);
           // Canvases are drawn in the order normal, rollover, down, all on the same widget
           // bounds.
           if (this.m_normalCanvas != null)
           {
               m_normalCanvas.Draw(cg, ltWidget);
           }
           if (this.m_rolloverCanvas != null)
           {
               m_rolloverCanvas.Draw(cg, ltWidget);
           }
           if (this.m_downCanvas != null)
           {
               m_downCanvas.Draw(cg, ltWidget);
           }
        }
        #endregion

    }
}
