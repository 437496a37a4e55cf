using System;

namespace Syncfusion.Pdf.DLS
{
    #region Properties
    /// <summary>
    /// Represents the information properties of a document.
    /// </summary>
    public class Properties
    {
        #region Fields

        private string m_title;
        private string m_author;
        private string m_subject;
        private string m_keywords;
        /// <summary>
        /// Defaults to the time the object was constructed, local time.
        /// </summary>
        private DateTime m_creationDate = DateTime.Now;
        private string m_producer;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Title of the document.
        /// </summary>
        public string Title
        {
            get
            {
                // Null is reported as empty, so readers never see null even though null can be
                // stored.
                if (this.m_title == null)
                {
                    return string.Empty;
                }

                return this.m_title;
            }
            set
            {
                if (this.m_title != value)
                {
                    this.m_title = value;

                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the Author of the document. 
        /// </summary>
        public string Author
        {
            get
            {
                if (this.m_author == null)
                {
                    return string.Empty;
                }

                return this.m_author;
            }
            set
            {
                if (this.m_author != value)
                {
                    this.m_author = value;

                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the Subject of the document.
        /// </summary>
        public string Subject
        {
            get
            {
                if (this.m_subject == null)
                {
                    return string.Empty;
                }

                return this.m_subject;
            }
            set
            {
                if (this.m_subject != value)
                {
                    this.m_subject = value;

                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating the Keywords of the document.
        /// </summary>
        public string Keywords
        {
            get
            {
                if (this.m_keywords == null)
                {
                    return string.Empty;
                }

                return this.m_keywords;
            }
            set
            {
                if (this.m_keywords != value)
                {
                    this.m_keywords = value;

                }

            }
        }
        
        /// <summary>
		/// Gets a value indicating the producer of the document.
		/// </summary>
		public string Producer
		{
			get
			{
				if (this.m_producer == null)
					return string.Empty;

				return this.m_producer;
			}
			set
			{
				if (this.m_producer != value)
					this.m_producer = value;
			}
		}
		/// <summary>
		/// Gets a value indicating the Date the document was created.
		/// </summary>
		public DateTime CreationDate
		{
			get
			{
				return this.m_creationDate;
			}
			set
			{
				if (this.m_creationDate != value)
					this.m_creationDate = value;
			}
		}
        #endregion Properties

        #region Methods
        /// <summary>
		/// Supporting method
		/// Copy the properties into the given properties object.
		/// </summary>
		/// <param name="obj"> properties object to copy this object to</param>
		protected internal void CopyTo(Properties obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			// Copies through the getters, so null fields arrive in the target as empty strings.
			obj.Author = this.Author;
			obj.Keywords = this.Keywords;
			obj.Producer = this.Producer;
			obj.Subject = this.Subject;
			obj.Title = this.Title;
			obj.CreationDate = this.CreationDate;
		}
		#endregion
    }
    #endregion
}
