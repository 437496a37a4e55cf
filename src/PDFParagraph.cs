using System;
using System.Drawing;

using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
    public class PDFParagraph : Paragraph, IPDFParagraph
    {
        #region Properties

        /// <summary>
        /// Gets the character format.
        /// </summary>
        /// <value>The character format.</value>
        public new PDFCharacterFormat CharacterFormat
        {
            get
            {
                // This returns null if the base format is not a PDFCharacterFormat.
                return m_chFormat as PDFCharacterFormat;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFParagraph"/> class.
        /// </summary>
        public PDFParagraph(IDocument doc) : base(doc)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFParagraph"/> class.
        /// </summary>
        /// <param name="paragraph">Paragraph.</param>
        protected internal PDFParagraph(IPDFParagraph paragraph, IDocument doc): base(paragraph, doc)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only a bookmark start is appended here. The returned bookmark is looked up by name in
        /// the document's collection, so the name must match what AppendBookmarkStart registered.
        /// </summary>
        public new Syncfusion.DLS.Bookmark AppendBookmark(string name)
        {
            base.AppendBookmarkStart(name);
            return Document.Bookmarks[name];
        }
        /// <summary>
        /// Appends the file attachment.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public new PDFFileAttachment AppendFileAttachment(string filePath)
        {
            if (filePath == null)
                throw new ArgumentNullException("filePath");

            // The attachment is bound to this paragraph and added at the end of its items.
            PDFFileAttachment attachment = new PDFFileAttachment(filePath, this);
            this.Items.Add(attachment);
            return attachment;
        }

        /// <summary>
        /// Appends the comment.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns></returns>
        public new PDFComment AppendComment(string content)
        {
            if (content == null)
                throw new ArgumentNullException("content");
            // An empty string is allowed; only null is rejected.
            PDFComment comment = new PDFComment(content, this);
            this.Items.Add(comment);
            return comment;
        }

        /// <summary>
        /// Appends the digital signature.
        /// </summary>
        /// <param name="cert">The certificate.</param>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public new PDFDigitalSignature AppendDigitalSignature(IPDFCertificate cert, SizeF size)
        {
            if (cert == null)
                throw new ArgumentNullException("cert");
            // The size is passed through unchecked; only a null certificate is rejected.
            PDFDigitalSignature digSig = new PDFDigitalSignature(cert, size, this);
            this.Items.Add(digSig);
            return digSig;
        }

        /// <summary>
        /// Appends the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        public new IPDFTextRange AppendText(string text)
        {
            return base.AppendText(text) as IPDFTextRange;
        }

        /// <summary>
        /// Appends the picture.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns></returns>
        public new IPDFPicture AppendPicture(Image image)
        {
            return base.AppendPicture(image) as IPDFPicture;
        }

        /// <summary>
        /// Appends the PDF table.
        /// </summary>
        /// <returns></returns>
        public new IPDFTable AppendTable()
        {
            // This goes through AppendParagraphItem, so the document's item factory decides the
            // type. The cast returns null if that item is not an IPDFTable.
            return this.AppendParagraphItem(ParagraphItemType.Table) as IPDFTable;
        }

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="pItem">The p item.</param>
        internal void AddItem(IParagraphItem pItem)
        {
            // Appends without any checks; a null item or a duplicate goes straight to the
            // collection.
            this.Items.Add(pItem);
        }
        /// <summary>
        /// Clones the impl.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <returns></returns>
        protected override IParagraph CloneImpl(IDocument doc)
        {
            // The copy is bound to the target document, which may differ from this paragraph's own
            // document.
            return new PDFParagraph(this, doc);
        }
        #endregion

    }
}
