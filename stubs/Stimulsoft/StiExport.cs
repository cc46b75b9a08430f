// Stand-in for Stimulsoft's exports (commercial renderer, not served): the PDF is one page of the rendered
// text in Helvetica, the Excel export the text's lines.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Stimulsoft.Report.Export
{
    public enum StiPdfAutoPrintMode
    {
        None,
        Dialog
    }

    public class StiPdfExportSettings
    {
        public StiPdfAutoPrintMode AutoPrintMode { get; set; }
    }

    public class StiPdfExportService
    {
        public void ExportPdf(StiReport report, Stream stream)
        {
            ExportPdf(report, stream, new StiPdfExportSettings());
        }

        public void ExportPdf(StiReport report, Stream stream, StiPdfExportSettings settings)
        {
            var content = new StringBuilder("BT /F1 12 Tf 50 800 Td 16 TL");
            // Lines step down 16 points on one page and are not carried onto a new page.
            // Stimulsoft's export writes every page of the rendered report.
            foreach (var line in report.RenderedText.Split('\n'))
            {
                content.Append(" (" + line.TrimEnd('\r').Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '");
            }
            content.Append(" ET");
            string print = settings.AutoPrintMode == StiPdfAutoPrintMode.Dialog ? " /OpenAction << /S /JavaScript /JS (print\\(true\\);) >>" : string.Empty;
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R" + print + " >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream"
            };
            var latin1 = Encoding.GetEncoding(28591);
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append(o.ToString("D10")).Append(" 00000 n \n"));
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            // Characters outside Latin-1 become question marks here; Stimulsoft's PDF export can
            // embed fonts for them.
            byte[] bytes = latin1.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    public class StiExcelExportService
    {
        public void ExportExcel(StiReport report, Stream stream)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(report.RenderedText);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
