namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents a form field.
    /// </summary>
    public interface IPDFField
    {
        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        PDFFieldType FieldType { get; }

        /// <summary>
        /// Gets or sets the field's name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the tooltip.
        /// </summary>
        string ToolTip { get; set; }

        /// <summary>
        /// Gets or sets whether the field is read-only.
        /// </summary>
        bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets whether the field is drawn on the page with no field left.
        /// </summary>
        bool Flatten { get; set; }
    }
}
