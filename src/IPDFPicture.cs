using System.Drawing;

using Syncfusion.DLS;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents a picture of the PDF document.
    /// </summary>
    public interface IPDFPicture : IParagraphItem
    {
        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        Image Image { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        SizeF Size { get; set; }

        /// <summary>
        /// Gets or sets the opacity (0-100).
        /// </summary>
        int Opacity { get; set; }

        /// <summary>
        /// Gets or sets the transparency mode.
        /// </summary>
        BlendMode TransparencyMode { get; set; }

        /// <summary>
        /// Gets or sets the mask image.
        /// </summary>
        Image MaskImage { get; set; }
    }
}
