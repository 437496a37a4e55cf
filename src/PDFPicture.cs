/*
 * Extends a picture with PDF opacity, a blend mode and an optional mask image. Copies go through a
 * copy constructor that clones the mask image. Serialization adds opacity and mode as attributes
 * and the mask as a PNG-encoded binary child element named mask.
 */
using System;
using Syncfusion.DLS.Tables;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Shared;
using Syncfusion.Pdf.Implementation.Collections;
using Syncfusion.Pdf.Implementation.Objects;
using Syncfusion.Pdf.Implementation;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using Syncfusion.DLS;
using Syncfusion.DLS.XML;

namespace Syncfusion.Pdf.DLS
{
    public class PDFPicture : Picture, IPDFPicture
    {
        System.Drawing.Image m_maskImage;
        /// <summary>
        /// Starts at 100 through Initialize; the copy constructor takes the source's value instead.
        /// </summary>
        int m_opacity;
        Syncfusion.Pdf.Shared.BlendMode m_transparencyMode;

        /// <summary>
        /// Gets or sets the image opacity.
        /// </summary>
        public int Opacity
        {
            get
            {
                return m_opacity;
            }
            set
            {
                if (m_opacity != value)
                {
                    m_opacity = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the image transparency mode. Blend Mode indicates which type of image's transparency need to be used.
        /// </summary>
        public Syncfusion.Pdf.Shared.BlendMode TransparencyMode
        {
            get
            {
                return m_transparencyMode;
            }
            set
            {
                if (m_transparencyMode != value)
                {
                    m_transparencyMode = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the image mask.
        /// </summary>
        public System.Drawing.Image MaskImage
        {
            get
            {
                return m_maskImage;
            }
            set
            {
                if (m_maskImage != value)
                {
                    m_maskImage = value;
                }
            }
        }

        #region Constructor

        public PDFPicture(IDocument doc)
            : base(doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException("doc");
            }

            // Only this constructor sets the defaults; the copy constructor copies them from the
            // source.
            Initialize();
        }

        /// <summary>
        /// Keeps the source picture's start index for the new owner and copies its mask with
        /// Image.Clone, so the copy and the source do not hold the same mask object.
        /// </summary>
        protected internal PDFPicture(PDFPicture pic, IParagraph paragraph)
            : base(pic, paragraph)
        {
            SetOwnerParagraph(paragraph as Paragraph, pic.StartIndex);
            

            this.Opacity = pic.Opacity;
            this.TransparencyMode = pic.TransparencyMode;
            if (pic.MaskImage != null)
            {
                this.MaskImage = pic.MaskImage.Clone() as System.Drawing.Image;
            }
        }

        #endregion

        /// <summary>
        /// Every clone goes through the copy constructor, so copies never share a mask image
        /// object.
        /// </summary>
        public override IParagraphItem Clone(IParagraph paragraph)
        {
            return new PDFPicture(this, paragraph);
        }

        #region Methods
        private void Initialize()
        {
            m_maskImage = null;
            m_opacity = 100;
        }


        #endregion

        #region XDLS
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);
            // The mask is not an attribute; WriteXmlContent writes it.
            writer.WriteValue("Opacity", m_opacity);
            writer.WriteValue("TransparencyMode", m_transparencyMode);
        }

        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            if (reader.HasAttribute("Opacity"))
                m_opacity = reader.ReadInt("Opacity");
            // An absent attribute keeps the current opacity or mode, such as the default opacity
            // of 100.
            if (reader.HasAttribute("TransparencyMode"))
                m_transparencyMode = (Syncfusion.Pdf.Shared.BlendMode)reader.ReadEnum("TransparencyMode", typeof(Syncfusion.Pdf.Shared.BlendMode));
        }

        protected override void WriteXmlContent(IXDLSContentWriter writer)
        {
            base.WriteXmlContent(writer);
            if (m_maskImage != null)
            {
                // The image is re-encoded as PNG whatever its source format, and ReadXmlContent
                // decodes it with Image.FromStream.
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                m_maskImage.Save(stream, ImageFormat.Png);
                writer.WriteChildBinaryElement("mask", stream.ToArray());
            }
        }

        protected override bool ReadXmlContent(IXDLSContentReader reader)
        {
            // Tags other than mask go to the base picture reader; a mask tag is always reported as
            // handled.
            if (reader.TagName != "mask")
                return base.ReadXmlContent(reader);
            // The stream is not disposed here; Image.FromStream needs its stream to stay open for
            // as long as the image is used.
            m_maskImage = System.Drawing.Image.FromStream(new System.IO.MemoryStream(reader.ReadChildBinaryElement()));
            return true;
        }
        #endregion
    }
}
