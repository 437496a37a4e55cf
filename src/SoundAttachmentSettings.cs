using System.Text;
using Syncfusion.Pdf.Shared;
using Syncfusion.DLS.XML;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents settings for sound attachment annotation.
    /// </summary>
    public class SoundAttachmentSettings
    {
        #region Fields
        /// <summary>
        /// Fields are set only through the constructor, the properties or ReadSoundAttribute; no
        /// range checks are applied to rate or bits.
        /// </summary>
        private int m_rate;
        private SoundLinkEncoding m_encoding;
        private SoundLinkChannels m_channels;
        private int m_bits;
        private SoundLinkIconType m_iconType;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the sound sample rate, in samples per second.
        /// </summary>
        /// <value>The sound sample rate, in samples per second.</value>
        public int Rate
        {
            get
            {
                return m_rate;
            }
            set
            {
                if (m_rate != value)
                {
                    m_rate = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of bits per sample value per channel.
        /// </summary>
        /// <value>The number of bits per sample value per channel.</value>
        public int Bits
        {
            get
            {
                return m_bits;
            }
            set
            {
                if (m_bits != value)
                {
                    m_bits = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the audio sample format for sound data.
        /// </summary>
        /// <value>The audio sample format.</value>
        public SoundLinkEncoding Encoding
        {
            get
            {
                return m_encoding;
            }
            set
            {
                if (m_encoding != value)
                {
                    m_encoding = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of sound channels.
        /// </summary>
        /// <value>The number of sound channels</value>
        public SoundLinkChannels Channels
        {
            get
            {
                return m_channels;
            }
            set
            {
                if (m_channels != value)
                {
                    m_channels = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the sound attachment icon type.
        /// </summary>
        /// <value>The sound attachment icon type.</value>
        public SoundLinkIconType IconType
        {
            get
            {
                return m_iconType;
            }
            set
            {
                if (m_iconType != value)
                {
                    m_iconType = value;
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SoundAttachmentSettings"/> class.
        /// </summary>
        public SoundAttachmentSettings()
        {
            // Defaults apply when nothing is read: 22050 samples per second, A-law encoding, mono,
            // 8 bits per sample and the microphone icon.
            m_rate = 22050;
            m_encoding = SoundLinkEncoding.ALaw;
            m_channels = SoundLinkChannels.Mono;
            m_bits = 8;
            m_iconType = SoundLinkIconType.Mic;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Saves attributes to <see cref="IXDLSAttributeWriter"/>.
        /// </summary>
        /// <param name="writer"><see cref="IXDLSAttributeWriter"/>.</param>
        internal void WriteSoundAttribute(IXDLSAttributeWriter writer)
        {
            // Attribute order here differs from the read order; the reader looks each one up by
            // name, so order does not matter.
            writer.WriteValue("IconType", IconType);
            writer.WriteValue("Encoding", Encoding);
            writer.WriteValue("Rate", Rate);
            writer.WriteValue("Channels", Channels);
            writer.WriteValue("Bits", Bits);
        }

        /// <summary>
        /// Read attributes from <see cref="IXDLSAttributeReader"/>.
        /// </summary>
        /// <param name="reader"><see cref="IXDLSAttributeReader"/>.</param>
        internal void ReadSoundAttribute(IXDLSAttributeReader reader)
        {
            // Each attribute is optional; a missing one keeps the value already set, which for a
            // new instance is the constructor default.
            if (reader.HasAttribute("IconType"))
                IconType = (SoundLinkIconType)reader.ReadEnum("IconType", typeof(SoundLinkIconType));
            if (reader.HasAttribute("Encoding"))
                Encoding = (SoundLinkEncoding)reader.ReadEnum("Encoding", typeof(SoundLinkEncoding));
            if (reader.HasAttribute("Channels"))
                Channels = (SoundLinkChannels)reader.ReadEnum("Channels", typeof(SoundLinkChannels));
            if (reader.HasAttribute("Rate"))
                Rate = reader.ReadInt("Rate");
            if (reader.HasAttribute("Bits"))
                Bits = reader.ReadInt("Bits");
        }
        #endregion
    }
}
