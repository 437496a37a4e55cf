using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;

// The saves share iText's font caches, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Syncfusion.Pdf.DLS.Tests
{
    /// <summary>
    /// Reads back what a saved PDF shows, through iText's reader.
    /// </summary>
    internal static class PdfText
    {
        /// <summary>
        /// The page's content stream as text.
        /// </summary>
        public static string Content(PdfReader reader, int page)
        {
            return Encoding.GetEncoding(28591).GetString(reader.GetPageContent(page));
        }

        /// <summary>
        /// The strings the page shows, in order, with the text matrix each was shown at.
        /// </summary>
        public static List<KeyValuePair<float[], string>> Runs(PdfReader reader, int page)
        {
            List<KeyValuePair<float[], string>> runs = new List<KeyValuePair<float[], string>>();
            foreach (Match m in Regex.Matches(Content(reader, page), @"([-\d. ]+) Tm\n(?:.*\n)*?\((.*?)(?<!\\)\)Tj"))
            {
                string[] parts = m.Groups[1].Value.Trim().Split(' ');
                float[] matrix = new float[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                    matrix[i] = float.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
                runs.Add(new KeyValuePair<float[], string>(matrix, Regex.Replace(m.Groups[2].Value, @"\\(.)", "$1")));
            }
            return runs;
        }

        /// <summary>
        /// All the text the page shows.
        /// </summary>
        public static string Text(PdfReader reader, int page)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<float[], string> run in Runs(reader, page))
                text.Append(run.Value);
            return text.ToString();
        }
    }
}
