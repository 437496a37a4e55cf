using System;
using System.IO;
using System.Drawing;

using Syncfusion.DLS;
using Syncfusion.DLS.XML;

using Syncfusion.Layouting;

using Syncfusion.Pdf;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf.DLS
{
	/// <summary>
	/// Represents object of type file attachment.
	/// </summary>
	public class PDFFileAttachment : ParagraphItem ,ILeafWidget
	{		
        #region Fields

        /// <summary>
        /// Default file annotation size.
        /// </summary>
        private const int DEF_SIZE = 16;

        /// <summary>
        /// Represnts path of the attachment file.
        /// </summary>
        private string m_filePath;

        /// <summary>
        /// Represnts type of attachment.
        /// </summary>
        private AttachmentType m_typeAttachment;

        /// <summary>
        /// Represnts sound settings.
        /// </summary>
        private SoundAttachmentSettings m_sound;

        /// <summary>
        /// Represnts file settings.
        /// </summary>
        private FileAttachmentSettings m_file;

        /// <summary>
        /// Represents color of the attachment.
        /// </summary>
        private Color m_color;

        private Stream m_stream;

        /// <summary>
        /// Holds file name.
        /// </summary>
        private string m_fileName;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the color of the PdfFileAttachment.
        /// </summary>
        public Color IconColor
        {
            get
            {
                return m_color;
            }
            set
            {
                if (m_color != value)
                {
                    this.m_color = value;
                }
            }
        }

        /// <summary>
        /// Represnts file attachment type.
        /// </summary>
        public AttachmentType AttachmentType
        {
            get
            {
                return m_typeAttachment;
            }
            set
            {
                if (m_typeAttachment != value )
                {
                    this.m_typeAttachment = value;
                }
            }            
        }

        /// <summary>
        /// Gets real physical path to the file.
        /// </summary>
        public string FilePath
        {
            get
            {
                return m_filePath;
            }
        }

        /// <summary>
        /// Gets an object representing settings of sound attachment.
        /// </summary>
        /// <value>Object representing settings of sound attachment.</value>
        public SoundAttachmentSettings SoundSettings
        {
            get
            {
                // The sound settings object is made lazily and only for sound attachments; for
                // other types this returns null.
                if (m_sound == null && AttachmentType == AttachmentType.SoundFile)
                {
                    m_sound = new SoundAttachmentSettings();
                }

                return this.m_sound;
            }
        }

        /// <summary>
        /// Gets an object representing settings of external file attachment.
        /// </summary>
        /// <value>Object representing settings of external file attachment.</value>
        public FileAttachmentSettings DefaultSettings
        {
            get
            {
                // Made lazily only for DefaultFile attachments; for other types this returns null
                // unless settings were already set.
                if (m_file == null && AttachmentType == AttachmentType.DefaultFile)
                {
                    m_file = new FileAttachmentSettings();
                }

                return this.m_file;
            }
        }



        #endregion

        #region

        internal Stream Stream
        {
            get { return m_stream; }
            
        }

        internal string FileName
        {
            get
            {
                return m_fileName;
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PdfFileAttachment class.
        /// </summary>
        /// <param name="doc">Document that should own this object.</param>
        public PDFFileAttachment( IDocument doc ) : base( doc )
		{
		}


        /// <summary>
        /// Initializes a new instance of the PDFFileAttachment class .
        /// </summary>
        /// <param name="filePath">Path to the file to be attached.</param>
        /// <param name="paragraph">Parent paragraph.</param>
        protected internal PDFFileAttachment(string filePath, IParagraph paragraph) : this((paragraph as Paragraph).Document)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }
      
            if (filePath.Length == 0)
            {
                throw new ArgumentException("filePath - string can not be empty");
            }
            // The file must exist when the attachment is made, because its bytes are read only
            // later, during saving.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("File does not exist", filePath);
            }
            m_filePath = filePath;
            m_fileName = Path.GetFileName(filePath);
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Clones element.
        /// </summary>
        public override IParagraphItem Clone(IParagraph paragraph)
        {
            // MemberwiseClone shares the settings objects, so the clone drops them and gets its
            // own, copied field by field below.
            PDFFileAttachment attachment = (PDFFileAttachment)this.MemberwiseClone();
            attachment.SetOwnerParagraph(paragraph as Paragraph, m_iStartIndex);
            attachment.m_sound = m_sound == null ? null : new SoundAttachmentSettings();
            attachment.m_file = m_file == null ? null : new FileAttachmentSettings();
      
            if (m_sound != null)
            {
                attachment.SoundSettings.Bits = m_sound.Bits;
                attachment.SoundSettings.Channels = m_sound.Channels;
                attachment.SoundSettings.Encoding = m_sound.Encoding;
                attachment.SoundSettings.IconType = m_sound.IconType;
                attachment.SoundSettings.Rate = m_sound.Rate;
            }

            if (m_file != null)
            {
                attachment.DefaultSettings.IconType = m_file.IconType;
            }

            // The loaded data stream is shared with the clone, not copied, so both read from the
            // same position.
            attachment.m_stream = m_stream;
            return attachment;
        }


        protected internal byte[] GetAttachmentData()
        {
            // Reads the whole file from m_filePath at save time; an attachment loaded from XML has
            // no path and holds its data in m_stream.
            if (m_filePath == null)
            {
                byte[] data = new byte[m_stream.Length];
                m_stream.Position = 0;
                m_stream.Read(data, 0, data.Length);
                return data;
            }
            FileStream fileStream = new FileStream(this.m_filePath, FileMode.Open, FileAccess.Read);
            byte[] result = new byte[fileStream.Length];

            fileStream.Position = 0;
            fileStream.Read(result, 0, result.Length);
            fileStream.Close();

            return result;
        }

        protected override void WriteXmlContent(IXDLSContentWriter writer)
        {
            base.WriteXmlContent(writer);
            writer.WriteChildBinaryElement("Attachment" , GetAttachmentData() );        
        }
        protected override bool ReadXmlContent(IXDLSContentReader reader)
        {

            bool read = base.ReadXmlContent(reader);

            if (reader.TagName == "Attachment")
            {
                byte[] data = reader.ReadChildBinaryElement();

                // An empty binary element leaves m_stream null and keeps the read result from the
                // base class.
                if (data.Length > 0)
                {
                    this.m_stream = new MemoryStream(data);
                    read = true;
                }
             }

            return read;
        }
        /// <summary>
        /// Writes attachment attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteValue("type", "Attachment");
            writer.WriteValue("FileName", this.m_fileName);
            writer.WriteValue("Color", this.m_color);
            writer.WriteValue("TypeAttachment", this.m_typeAttachment);

            // Sound attachments write their own attribute set; every other type writes only the
            // file icon type.
            if (m_typeAttachment == AttachmentType.SoundFile)
                SoundSettings.WriteSoundAttribute(writer);
            else
                writer.WriteValue("IconType", DefaultSettings.IconType);
        }
        /// <summary>
        /// Reads attachment attributes.
        /// </summary>
        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            if (reader.HasAttribute("FileName"))
                 m_fileName = reader.ReadString("FileName");
 
           if (reader.HasAttribute("Color"))
                 m_color = reader.ReadColor("Color");

            if (reader.HasAttribute("TypeAttachment"))
            m_typeAttachment = (AttachmentType)reader.ReadEnum("TypeAttachment", typeof(AttachmentType));

            // Must come after TypeAttachment is read, because the lazy settings getters depend on
            // the attachment type.
            if (this.m_typeAttachment == AttachmentType.SoundFile)
                SoundSettings.ReadSoundAttribute(reader);
            else
                if (reader.HasAttribute("IconType"))
                    DefaultSettings.IconType = (AttachFileIconType)reader.ReadEnum("IconType", typeof(AttachFileIconType));
        }

        protected override void CreateLayoutInfo()
        {
            m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Vertical);

        }

        #region ILeafWidget Members

        SizeF ILeafWidget.Measure(CustomGraphics graphics)
        {
            // The attachment is laid out as a fixed 16 by 16 icon, whatever the file size.
            return new SizeF(DEF_SIZE, DEF_SIZE);
        }


        #endregion
        #region IWidget Members
        /// <summary>
        /// The cast assumes PDF graphics; any other CustomGraphics gives null and a
        /// NullReferenceException.
        /// </summary>
        void IWidget.Draw(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            (cg as PDFCustomGraphics).DrawAttachment(this, ltWidget);
        }




        #endregion

        #endregion
    }
}
