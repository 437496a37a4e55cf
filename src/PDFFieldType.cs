namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Types of form fields.
    /// </summary>
    public enum PDFFieldType
    {
        Unknown,
        TextBox,
        CheckBox,
        ComboBox,
        ListBox,
        Button,
        RadioButton,
        RadioGroup
    }
}
