// Stand-in for the PDF printer (a Windows printer driver with a COM automation server) and the parts
// of its interop that the first commit lacks. It is not the printer: it writes a small PDF from a
// text file. Compiled into both programs, in the namespace of each one's printer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

#if EASYPDF_SRV
namespace TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv
#else
namespace TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFBatch
#endif
{
    public class Printer
    {
        public PrinterSetting PrinterSetting { get; private set; }
        public PrintJob PrintJob { get; private set; }

        public Printer()
        {
            PrinterSetting = PrinterSetting.Saved.Copy();
            PrintJob = new PrintJob();
        }
    }

    public class PrinterSetting
    {
        // What Save() stored, as the driver keeps it: every later print job uses these.
        internal static PrinterSetting Saved = new PrinterSetting();

        public prnFontEmbedding FontEmbedding { get; set; }
        public int LayoutPaperSize { get; set; }
        public prnPaperOrientation LayoutPaperOrientation { get; set; }
        public bool MetaData { get; set; }
        public string MetaDataTitle { get; set; }
        public string MetaDataAuthor { get; set; }
        public string MetaDataSubject { get; set; }
        public string MetaDataKeywords { get; set; }
        public prnImageCompression ImageCompression { get; set; }
        public int ImageQuality { get; set; }
        public bool Security { get; set; }
        public prnSecEncryption SecurityEncryption { get; set; }
        public string SecurityUserPassword { get; set; }
        public string SecurityOwnerPassword { get; set; }
        public prnSecPrintingPerm SecurityPrinting { get; set; }
        public prnSecExtractionPerm SecurityExtraction { get; set; }
        public prnSecModificationPerm SecurityModification { get; set; }
        public prnSecAnnotationPerm SecurityAnnotation { get; set; }
        public prnPdfAConformance StandardPdfAConformance { get; set; }
        public prnPdfXConformance StandardPdfXConformance { get; set; }
        public string StandardCmykProfile { get; set; }

        internal PrinterSetting Copy()
        {
            return (PrinterSetting)MemberwiseClone();
        }

        public void Save()
        {
            Saved = Copy();
        }
    }

    public class PrintJobInfo
    {
    }

    /// <summary>
    /// Converts a text file into a PDF of one page per 50 lines, raising the print-job monitor's
    /// events on every advised sink. The print job is the container of that connection point.
    /// </summary>
    public partial class PrintJob : UCOMIConnectionPointContainer
    {
        private const int LinesPerPage = 50;
        private readonly PrintJobConnectionPoint connectionPoint;
        private readonly _IPrintJobMonitorEvents_EventProvider monitor;
        private int jobCount;

        public int FileConversionTimeout { get; set; }
        public int PageConversionTimeout { get; set; }
        public prnConversionResult ConversionResult { get; private set; }
        public string ConversionResultMessage { get; private set; }

        public _IPrintJobMonitorEvents_Event PrintJobMonitor
        {
            get { return monitor; }
        }

        public PrintJob()
        {
            connectionPoint = new PrintJobConnectionPoint(this);
            monitor = new _IPrintJobMonitorEvents_EventProvider(this);
        }

        public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
        {
            if (riid != typeof(_IPrintJobMonitorEvents).GUID)
                throw new COMException("No such connection point", unchecked((int)0x80040200));
            ppCP = connectionPoint;
        }

        public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void PrintOut(string inputFileName, string outputFileName)
        {
            PrinterSetting setting = PrinterSetting.Saved;
            int uID = ++jobCount;
            PrintJobInfo info = new PrintJobInfo();
            connectionPoint.Raise(sink => sink.OnPrinterInit(uID, info));
            connectionPoint.Raise(sink => sink.OnPrinterStart(uID));

            string text;
            try
            {
                text = File.ReadAllText(inputFileName);
            }
            catch (Exception e)
            {
                throw Fail(uID, prnResult.PRN_R_OPEN_INFILE, "Cannot open input file: " + e.Message);
            }
            if (text.IndexOf('\0') >= 0)
                throw Fail(uID, prnResult.PRN_R_CONVERSION_FAILED, "Input file is not a text document");

            List<string> lines = new List<string>();
            using (StringReader reader = new StringReader(text))
            {
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    lines.Add(line);
            }

            bool landscape = setting.LayoutPaperOrientation == Landscape;
            PdfDocument pdf = new PdfDocument(landscape ? 792 : 612, landscape ? 612 : 792);
            int pageCount = Math.Max(1, (lines.Count + LinesPerPage - 1) / LinesPerPage);
            for (int page = 0; page < pageCount; page++)
            {
                // A non-zero answer from any page-start handler cancels the job.
                if (connectionPoint.Raise(sink => sink.OnPageStart(uID, page)) != 0)
                {
                    End(uID, Canceled, "Conversion canceled", (int)prnResult.PRN_R_USER_CANCELED);
                    return;
                }
                pdf.AddPage(lines.GetRange(page * LinesPerPage, Math.Min(LinesPerPage, lines.Count - page * LinesPerPage)));
                connectionPoint.Raise(sink => sink.OnPrinterUpdate(uID, info));
            }

            if (setting.MetaData)
                pdf.SetInfo(setting.MetaDataTitle, setting.MetaDataAuthor, setting.MetaDataSubject, setting.MetaDataKeywords);

            try
            {
                File.WriteAllBytes(outputFileName, pdf.ToBytes());
            }
            catch (Exception e)
            {
                throw Fail(uID, prnResult.PRN_R_CREATE_OUTFILE, "Cannot create output file: " + e.Message);
            }
            End(uID, Succeeded, "Conversion succeeded", 0);
        }

        private void End(int uID, prnConversionResult result, string message, int errCode)
        {
            ConversionResult = result;
            ConversionResultMessage = message;
            connectionPoint.Raise(sink => sink.OnPrinterEnd(uID, errCode));
        }

        /// <summary>
        /// Ends the job as failed, and gives what a failed COM call throws.
        /// </summary>
        private COMException Fail(int uID, prnResult code, string message)
        {
            End(uID, Failed, message, (int)code);
            return new COMException(message, (int)code);
        }
    }

    internal sealed class PrintJobConnectionPoint : UCOMIConnectionPoint
    {
        private readonly UCOMIConnectionPointContainer container;
        private readonly Dictionary<int, _IPrintJobMonitorEvents> sinks = new Dictionary<int, _IPrintJobMonitorEvents>();
        private int lastCookie;

        public PrintJobConnectionPoint(UCOMIConnectionPointContainer container)
        {
            this.container = container;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            lock (sinks)
            {
                pdwCookie = ++lastCookie;
                sinks.Add(pdwCookie, (_IPrintJobMonitorEvents)pUnkSink);
            }
        }

        public void Unadvise(int dwCookie)
        {
            lock (sinks)
                sinks.Remove(dwCookie);
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_IPrintJobMonitorEvents).GUID;
        }

        public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
        {
            ppCPC = container;
        }

        public void EnumConnections(out UCOMIEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Calls every advised sink; returns the last non-zero answer, or 0.
        /// </summary>
        internal int Raise(Func<_IPrintJobMonitorEvents, int> call)
        {
            List<_IPrintJobMonitorEvents> advised;
            lock (sinks)
                advised = new List<_IPrintJobMonitorEvents>(sinks.Values);

            int answer = 0;
            foreach (_IPrintJobMonitorEvents sink in advised)
            {
                int value = call(sink);
                if (value != 0)
                    answer = value;
            }
            return answer;
        }
    }

    /// <summary>
    /// A PDF of text pages in Helvetica, with an optional document info dictionary.
    /// </summary>
    internal sealed class PdfDocument
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private readonly int width;
        private readonly int height;
        private readonly List<string> contents = new List<string>();
        private string info;

        public PdfDocument(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void AddPage(List<string> lines)
        {
            StringBuilder content = new StringBuilder();
            content.AppendFormat("BT /F1 9 Tf 11 TL 36 {0} Td\n", height - 36);
            foreach (string line in lines)
                content.AppendFormat("({0}) '\n", line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)"));
            content.Append("ET");
            contents.Add(content.ToString());
        }

        public void SetInfo(string title, string author, string subject, string keywords)
        {
            info = string.Format("<< /Title {0} /Author {1} /Subject {2} /Keywords {3} >>", TextString(title), TextString(author), TextString(subject), TextString(keywords));
        }

        // A text string in UTF-16BE with its byte order mark, written in hex.
        private static string TextString(string value)
        {
            return "<FEFF" + BitConverter.ToString(Encoding.BigEndianUnicode.GetBytes(value ?? "")).Replace("-", "") + ">";
        }

        public byte[] ToBytes()
        {
            // Objects 1 to 3 are the catalog, the page tree and the font; each page and its
            // content follow, then the document info.
            List<string> objects = new List<string>();
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < contents.Count; i++)
                kids.AppendFormat("{0} 0 R ", 4 + 2 * i);
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add(string.Format("<< /Type /Pages /Kids [{0}] /Count {1} /MediaBox [0 0 {2} {3}] >>", kids, contents.Count, width, height));
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            foreach (string content in contents)
            {
                objects.Add(string.Format("<< /Type /Page /Parent 2 0 R /Resources << /Font << /F1 3 0 R >> >> /Contents {0} 0 R >>", objects.Count + 2));
                objects.Add(string.Format("<< /Length {0} >>\nstream\n{1}\nendstream", Latin1.GetByteCount(content), content));
            }
            if (info != null)
                objects.Add(info);

            // Latin-1 writes one byte a character, so lengths and offsets are counted in characters.
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
            }
            int xref = pdf.Length;
            pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1);
            foreach (int offset in offsets)
                pdf.AppendFormat("{0:D10} 00000 n \n", offset);
            pdf.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R{1} >>\nstartxref\n{2}\n%%EOF\n", objects.Count + 1, info != null ? string.Format(" /Info {0} 0 R", objects.Count) : "", xref);
            return Latin1.GetBytes(pdf.ToString());
        }
    }

    // The print-job monitor's events, as the first commit's event provider sinks them.
    [Guid(PrintJob.MonitorEventsGuid)]
    public interface _IPrintJobMonitorEvents
    {
        int OnPrinterInit(int uID, PrintJobInfo jobInfo);
        int OnPrinterStart(int uID);
        int OnPageStart(int uID, int pageNumber);
        int OnPrinterUpdate(int uID, PrintJobInfo jobInfo);
        int OnPrinterEnd(int uID, int errCode);
    }

    public delegate int _IPrintJobMonitorEvents_OnPrinterInitEventHandler(int uID, PrintJobInfo jobInfo);
    public delegate int _IPrintJobMonitorEvents_OnPrinterStartEventHandler(int uID);
    public delegate int _IPrintJobMonitorEvents_OnPageStartEventHandler(int uID, int pageNumber);
    public delegate int _IPrintJobMonitorEvents_OnPrinterUpdateEventHandler(int uID, PrintJobInfo jobInfo);
    public delegate int _IPrintJobMonitorEvents_OnPrinterEndEventHandler(int uID, int errCode);

    public interface _IPrintJobMonitorEvents_Event
    {
        event _IPrintJobMonitorEvents_OnPrinterInitEventHandler OnPrinterInit;
        event _IPrintJobMonitorEvents_OnPrinterStartEventHandler OnPrinterStart;
        event _IPrintJobMonitorEvents_OnPageStartEventHandler OnPageStart;
        event _IPrintJobMonitorEvents_OnPrinterUpdateEventHandler OnPrinterUpdate;
        event _IPrintJobMonitorEvents_OnPrinterEndEventHandler OnPrinterEnd;
    }

    /// <summary>
    /// One subscription: calls its one delegate and returns its answer, or 0 for the other events.
    /// </summary>
    internal sealed class _IPrintJobMonitorEvents_SinkHelper : _IPrintJobMonitorEvents
    {
        public int m_dwCookie;
        public _IPrintJobMonitorEvents_OnPrinterInitEventHandler m_OnPrinterInitDelegate;
        public _IPrintJobMonitorEvents_OnPrinterStartEventHandler m_OnPrinterStartDelegate;
        public _IPrintJobMonitorEvents_OnPageStartEventHandler m_OnPageStartDelegate;
        public _IPrintJobMonitorEvents_OnPrinterUpdateEventHandler m_OnPrinterUpdateDelegate;
        public _IPrintJobMonitorEvents_OnPrinterEndEventHandler m_OnPrinterEndDelegate;

        public int OnPrinterInit(int uID, PrintJobInfo jobInfo)
        {
            return m_OnPrinterInitDelegate == null ? 0 : m_OnPrinterInitDelegate(uID, jobInfo);
        }

        public int OnPrinterStart(int uID)
        {
            return m_OnPrinterStartDelegate == null ? 0 : m_OnPrinterStartDelegate(uID);
        }

        public int OnPageStart(int uID, int pageNumber)
        {
            return m_OnPageStartDelegate == null ? 0 : m_OnPageStartDelegate(uID, pageNumber);
        }

        public int OnPrinterUpdate(int uID, PrintJobInfo jobInfo)
        {
            return m_OnPrinterUpdateDelegate == null ? 0 : m_OnPrinterUpdateDelegate(uID, jobInfo);
        }

        public int OnPrinterEnd(int uID, int errCode)
        {
            return m_OnPrinterEndDelegate == null ? 0 : m_OnPrinterEndDelegate(uID, errCode);
        }
    }

    internal sealed partial class _IPrintJobMonitorEvents_EventProvider
    {
        event _IPrintJobMonitorEvents_OnPrinterInitEventHandler _IPrintJobMonitorEvents_Event.OnPrinterInit
        {
            add { add_OnPrinterInit(value); }
            remove { remove_OnPrinterInit(value); }
        }

        event _IPrintJobMonitorEvents_OnPrinterStartEventHandler _IPrintJobMonitorEvents_Event.OnPrinterStart
        {
            add { add_OnPrinterStart(value); }
            remove { remove_OnPrinterStart(value); }
        }

        event _IPrintJobMonitorEvents_OnPageStartEventHandler _IPrintJobMonitorEvents_Event.OnPageStart
        {
            add { add_OnPageStart(value); }
            remove { remove_OnPageStart(value); }
        }

        event _IPrintJobMonitorEvents_OnPrinterUpdateEventHandler _IPrintJobMonitorEvents_Event.OnPrinterUpdate
        {
            add { add_OnPrinterUpdate(value); }
            remove { remove_OnPrinterUpdate(value); }
        }

        event _IPrintJobMonitorEvents_OnPrinterEndEventHandler _IPrintJobMonitorEvents_Event.OnPrinterEnd
        {
            add { add_OnPrinterEnd(value); }
            remove { remove_OnPrinterEnd(value); }
        }

        /// <summary>
        /// Unadvises every sink; the next add looks the connection point up again.
        /// </summary>
        public void Finalize()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    return;
                foreach (_IPrintJobMonitorEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }

    // The printer monitor's events: nothing subscribes to them, so they are here as far as their
    // provider needs.
    public delegate int _IPrinterMonitorEvents_OnPrinterInitEventHandler(int uID, PrintJobInfo jobInfo);
    public delegate int _IPrinterMonitorEvents_OnPrinterStartEventHandler(int uID);
    public delegate int _IPrinterMonitorEvents_OnPageStartEventHandler(int uID, int pageNumber);
    public delegate int _IPrinterMonitorEvents_OnPrinterUpdateEventHandler(int uID, PrintJobInfo jobInfo);
    public delegate int _IPrinterMonitorEvents_OnPrinterEndEventHandler(int uID, int errCode);

    public interface _IPrinterMonitorEvents_Event
    {
    }

    internal sealed class _IPrinterMonitorEvents_SinkHelper
    {
        public int m_dwCookie;
        public _IPrinterMonitorEvents_OnPrinterInitEventHandler m_OnPrinterInitDelegate;
        public _IPrinterMonitorEvents_OnPrinterStartEventHandler m_OnPrinterStartDelegate;
        public _IPrinterMonitorEvents_OnPageStartEventHandler m_OnPageStartDelegate;
        public _IPrinterMonitorEvents_OnPrinterUpdateEventHandler m_OnPrinterUpdateDelegate;
        public _IPrinterMonitorEvents_OnPrinterEndEventHandler m_OnPrinterEndDelegate;
    }

    internal sealed partial class _IPrinterMonitorEvents_EventProvider
    {
        /// <summary>
        /// Unadvises every sink; the next add looks the connection point up again.
        /// </summary>
        public void Finalize()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    return;
                foreach (_IPrinterMonitorEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
