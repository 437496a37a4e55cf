using System;

using Syncfusion.Pdf.DLS;

namespace Example
{
    /// <summary>
    /// Builds a document of a few paragraphs and saves it as PDF to the path it is given.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : "example.pdf";
            PDFLogicDocument document = new PDFLogicDocument();
            IPDFSection section = document.AddSection();
            section.AddParagraph().AppendText("A logical document saved as PDF.");
            section.AddParagraph().AppendText("Its paragraphs are laid out within the page margins, and a line that is full wraps onto the next one, as this longer paragraph shows.");
            section.AddParagraph().AppendText("The end.");
            document.Save(path);
            Console.WriteLine("Saved " + path);
            return 0;
        }
    }
}
