using System;

using Syncfusion.Security;
using Syncfusion.Pdf.Encryption;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf.DLS
{
    #region Security
    /// <summary>
    /// Controls the security settings of a PDF document.
    /// </summary>
    public class Security
    {
        #region Fields

        private string m_ownerPassword;
        private string m_userPassword;

        /// <summary>
        /// Allow editing annotations
        /// </summary>
        private bool m_allowEditAnnotations = true;

        /// <summary>
        /// Allow editing content
        /// </summary>
        private bool m_allowEditContent = true;

        /// <summary>
        /// Allow printing
        /// </summary>
        private bool m_allowPrint = true;

        /// <summary>
        /// Allow copy content
        /// </summary>
        private bool m_allowCopyContent = true;

        /// <summary>
        /// Allow fill form fields
        /// </summary>
        private bool m_allowFillFormFields = true;

        /// <summary>
        /// Allow Assemble the document
        /// </summary>
        private bool m_allowAssembleDocument = true;
        
        /// <summary>
        /// The key length(40 or 128 bit) for the encryption.
        /// </summary>
        private EncryptionKeyLength m_keyLength = EncryptionKeyLength.Key40Bit;

        /// <summary>
        /// True if encrypt option is specified.
        /// </summary>
        private bool m_encrypt;
        
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the owner-password of the document.
        /// </summary>
        public String OwnerPassword
        {
            get
            {
                return this.m_ownerPassword;
            }
            set
            {
                this.m_ownerPassword = value;
                // Setting either password, even to null, turns encryption on; only the Encrypt
                // setter turns it off.
                this.m_encrypt = true;
            }
        }

        /// <summary>
        /// Gets or sets the user-password of the document.
        /// </summary>
        public String UserPassword
        {
            get
            {
                return this.m_userPassword;
            }
            set
            {
                this.m_userPassword = value;
                this.m_encrypt = true;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the document is to be encrip-
        /// ted or not.
        /// </summary>
        internal Boolean Encrypt
        {
            get
            {
                return this.m_encrypt;
            }
            set
            {
                this.m_encrypt = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has permission to add, modify form <see cref="Annotation"/>, 
        /// fill in existing form fields (including signature fields), and if allow creation of form fields.
        /// </summary>
        /// <value>True if user has permission to modify form <see cref="Annotation"/>, otherwise, false.</value>
        public bool AllowEditAnnotations
        {
            get
            {
                return this.m_allowEditAnnotations;
            }
            set
            {
                this.m_allowEditAnnotations = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has permission to add, delete, and modify document contents.
        /// </summary>
        /// <value>True if user has permission to edit content, otherwise, false.</value>
        public bool AllowEditContent
        {
            get
            {
                return this.m_allowEditContent;
            }
            set
            {
                this.m_allowEditContent = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has permission to print document at all.
        /// </summary>
        /// <value>True if user has permission to print, otherwise, false.</value>
        public bool AllowPrint
        {
            get
            {
                return this.m_allowPrint;
            }
            set
            {
                this.m_allowPrint = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has permission to copy or otherwise extract from document contents, 
        /// including text, images, and other information.
        /// </summary>
        /// <value>True if user has permission to copy, otherwise, false.</value>
        public bool AllowCopyContent
        {
            get
            {
                return this.m_allowCopyContent;
            }
            set
            {
                this.m_allowCopyContent = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has permission to fill in existing form fields (including signature fields). 
        /// </summary>
        /// <value>True if user has permission to fill form fields, otherwise, false.</value>
        public bool AllowFillFormFields
        {
            get
            {
                return this.m_allowFillFormFields;
            }
            set
            {
                this.m_allowFillFormFields = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has permission to insert, rotate, or delete pages
        /// and create bookmarks or thumbnail images.
        /// </summary>
        /// <value>True: If user has permission to Assemble the Document,otherwise, false.</value>
        public bool AllowAssembleDocument
        {
            get
            {
                return this.m_allowAssembleDocument;
            }
            set
            {
                this.m_allowAssembleDocument = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the encryption key.
        /// <para>The default is <see cref="EncryptionKeyLength.Key40Bit"/>.</para>
        /// </summary>
        public EncryptionKeyLength KeyLength
        {
            get
            {
                return this.m_keyLength;
            }
            set
            {
                this.m_keyLength = value;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates a certificate store.
        /// </summary>
        /// <returns> certificate store.</returns>
        public IPDFCertificateStore GetCertificateStore()
        {
            // Each call returns a new store; nothing is cached.
            return new PDFCertificateStore();
        }

        /// <summary>
        /// Creates a certificate store.
        /// </summary>
        /// <returns> certificate store.</returns>
        public IPDFCertificateStore GetCertificateStore(StoreType storeType)
        {
            return new PDFCertificateStore(storeType);
        }

        /// <summary>
        /// Creates a certificate store.
        /// </summary>
        /// <param name="pfxFileName">The pfx filename.</param>
        /// <param name="password">The password.</param>
        /// <returns>certificate store.</returns>
        public IPDFCertificateStore GetCertificateStore(string pfxFileName, string password)
        {
            return new PDFCertificateStore(pfxFileName, password);
        }

        #region Support Methods
        /// <summary>
        /// Copy the security object into the given security object.
        /// </summary>
        /// <param name="obj">Security Object to Copy into</param>
        protected internal void CopyTo(Security obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            // The passwords are assigned first, which sets Encrypt on the target; Encrypt is
            // copied last so the source's value is the final one.
            obj.OwnerPassword = this.OwnerPassword;
            obj.UserPassword = this.UserPassword;
            obj.AllowAssembleDocument = this.AllowAssembleDocument;
            obj.AllowCopyContent = this.AllowCopyContent;
            obj.AllowEditAnnotations = this.AllowEditAnnotations;
            obj.AllowEditContent = this.AllowEditContent;
            obj.AllowFillFormFields = this.AllowFillFormFields;
            obj.AllowPrint = this.AllowPrint;
            obj.Encrypt = this.Encrypt;
            obj.KeyLength = this.KeyLength;
        } 
        #endregion
        #endregion Methods
    }
    #endregion
}
