namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Border styles of a form field.
    /// </summary>
    public enum BorderStyle
    {
        Solid,
        Dashed,
        Beveled,
        Inset,
        Underline
    }
}
