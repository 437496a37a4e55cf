/*
 * Checks that a document saves to an ASP.NET HttpResponse with the PDF content type and the right
 * disposition, and that it saves to a Stream. It also checks that null targets throw.
 * ResponseRecorder takes the web server's role under an HttpContext, keeping the headers and body
 * the response sends so they can be read back after Flush.
 */
using System;
using System.IO;
using System.Web;
using iTextSharp.text.pdf;
using Xunit;

namespace Syncfusion.Pdf.DLS.Tests
{
    public class OutputTests
    {
        private static PDFLogicDocument Document()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            doc.AddSection().AddParagraph().AppendText("output");
            return doc;
        }

        /// <summary>
        /// Open is expected to send an inline disposition and Save an attachment, both with the
        /// given file name.
        /// </summary>
        [Theory]
        [InlineData(HttpReadType.Open, "inline")]
        [InlineData(HttpReadType.Save, "attachment")]
        public void ResponseGetsThePdfWithItsDisposition(HttpReadType type, string disposition)
        {
            ResponseRecorder worker = new ResponseRecorder();
            HttpResponse response = new HttpContext(worker).Response;
            Document().Save("report.pdf", response, type);
            // The response buffers its output, and Flush pushes headers and body through the
            // worker request into the recorder before the asserts.
            response.Flush();

            Assert.Equal("application/pdf", response.ContentType);
            Assert.Equal(disposition + "; filename=report.pdf", worker.Headers["Content-Disposition"]);
            Assert.Equal("output", PdfText.Text(new PdfReader(worker.Body.ToArray()), 1));
        }

        /// <summary>
        /// A web server's side of a request, keeping what the response sends.
        /// </summary>
        private class ResponseRecorder : HttpWorkerRequest
        {
            /// <summary>
            /// Each chunk the response sends is appended here in order, so ToArray gives the whole
            /// file.
            /// </summary>
            public MemoryStream Body = new MemoryStream();
            public System.Collections.Generic.Dictionary<string, string> Headers = new System.Collections.Generic.Dictionary<string, string>();

            public override void EndOfRequest() { }
            public override void FlushResponse(bool finalFlush) { }
            public override string GetHttpVerbName() { return "GET"; }
            public override string GetHttpVersion() { return "HTTP/1.1"; }
            public override string GetLocalAddress() { return "127.0.0.1"; }
            public override int GetLocalPort() { return 80; }
            public override string GetQueryString() { return string.Empty; }
            public override string GetRawUrl() { return "/report"; }
            public override string GetRemoteAddress() { return "127.0.0.1"; }
            public override int GetRemotePort() { return 1234; }
            public override string GetUriPath() { return "/report"; }
            /// <summary>
            /// Known headers arrive by index, and GetKnownResponseHeaderName turns the index into
            /// its name so known and unknown headers share one dictionary.
            /// </summary>
            public override void SendKnownResponseHeader(int index, string value) { Headers[GetKnownResponseHeaderName(index)] = value; }
            public override void SendResponseFromFile(string filename, long offset, long length) { }
            public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
            public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }
            public override void SendStatus(int statusCode, string statusDescription) { }
            public override void SendUnknownResponseHeader(string name, string value) { Headers[name] = value; }
        }

        [Fact]
        public void StreamGetsThePdfAndNullArgumentsThrow()
        {
            PDFLogicDocument doc = Document();
            MemoryStream stream = new MemoryStream();
            doc.Save(stream);
            Assert.Equal("output", PdfText.Text(new PdfReader(stream.ToArray()), 1));
            // Even after Close, a null stream or a null response must be rejected with
            // ArgumentNullException.
            doc.Close();
            Assert.Throws<ArgumentNullException>(delegate { doc.Save((Stream)null); });
            Assert.Throws<ArgumentNullException>(delegate { doc.Save("a.pdf", null, HttpReadType.Open); });
        }
    }
}
