/*
 * Wraps a COM PDF printer object that turns input documents into PDF files. The constructor
 * creates the printer (through a loader or directly), subscribes to its print-job monitor events,
 * then copies a Settings object into the printer's settings and saves them. ConvertOneDoc runs one
 * job with the stored timeouts, reports the outcome through the Log delegate and returns whether
 * the result code was zero. While a job runs, the page-start callback forwards page numbers to
 * PagesProgress and reads the cancelled flag, which Cancel sets and ConvertOneDoc clears.
 * ArchiveOneDoc moves a finished input file into an archive path and logs any failure.
 */
using System;
using System.IO;

namespace SylaRio
{
    /// <summary>
    /// One instance owns one printer object, so settings, timeouts and the cancel flag apply to
    /// every job it runs.
    /// </summary>
    public class Converter
    {
        /// <summary>
        /// Looks up the paper by exact, case-sensitive name on the fixed server printer and returns
        /// the first match's RawKind. It returns -1 when no paper of that name exists, or when the
        /// printer's paper list cannot be read.
        /// </summary>
        private int GetPaperSizeInteger(string paperName)
        {
            System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument();
            try
            {
                // The printer name must be set before PaperSizes is read, so that the list comes
                // from that printer rather than the default one.
                doc.PrinterSettings.PrinterName = printerName;

                foreach(System.Drawing.Printing.PaperSize psize in doc.PrinterSettings.PaperSizes)
                {
                    // Only the first entry with this name counts; later entries with the same name
                    // are never examined.
                    if (psize.PaperName == paperName)
                    {
                        return psize.RawKind;
                    }
                }
            }
            catch
            {
            }
            return -1;
        }

        
        /// <summary>
        /// Runs once, from the constructor after the printer exists. Each block writes printer
        /// settings, and Save at the end commits them. Settings values that match no case leave the
        /// printer's existing value in place.
        /// </summary>
        private void ApplySettings(Settings settings)
        {
            // Settings hold seconds and the printer takes milliseconds, so 30 becomes 30000. The
            // values are only stored here and are pushed to the print job at the start of each
            // ConvertOneDoc.
            fileConversionTimeout = settings.fileConversionTimeout * secondsToMilliseconds;
            pageConversionTimeout = settings.pageConversionTimeout * secondsToMilliseconds;
            printer.PrinterSetting.FontEmbedding = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnFontEmbedding.prnEmbeddingForceEmbed;
            int size = GetPaperSizeInteger(settings.paperSize);
            // The lookup returns -1 for an unknown name or an unreadable list, and this check then
            // keeps the printer's current paper size. A RawKind of 0 is skipped the same way.
            if (size > 0)
            {
                printer.PrinterSetting.LayoutPaperSize = size;
            }
            // Only the Portrait value gives portrait; every other orientation value gives
            // landscape.
            printer.PrinterSetting.LayoutPaperOrientation = settings.paperOrientation == (int)Settings.OrientationPaper.Portrait ?
             TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnPaperOrientation.prnOpPortrait : TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnPaperOrientation.prnOpLandscape;
            // Metadata is switched on when any one of the four fields is non-empty. When all four
            // are empty, the flag is turned off and the stored metadata fields are not rewritten.
            bool metadata = settings.metadataTitle != "" || settings.metadataAuthor != "" || settings.metadataSubject != "" || settings.metadataKeywords != "";
            printer.PrinterSetting.MetaData = metadata;
            if (metadata)
            {
                printer.PrinterSetting.MetaDataTitle = settings.metadataTitle;
                printer.PrinterSetting.MetaDataAuthor = settings.metadataAuthor;
                printer.PrinterSetting.MetaDataSubject = settings.metadataSubject;
                printer.PrinterSetting.MetaDataKeywords = settings.metadataKeywords;
            }
            switch (settings.imageCompression)
            {
                case (int)Settings.ImageCompression.Flate:
                    printer.PrinterSetting.ImageCompression = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnImageCompression.prnCompFlate;
                    break;
                case (int)Settings.ImageCompression.JPEG:
                    printer.PrinterSetting.ImageCompression = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnImageCompression.prnCompJpeg;
                    break;
                case (int)Settings.ImageCompression.JPEG2000:
                    printer.PrinterSetting.ImageCompression = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnImageCompression.prnCompJpeg2000;
                    break;
            }
            // Quality has a floor of 10, so 0 becomes 10 and 75 stays 75. No upper bound is
            // applied here.
            printer.PrinterSetting.ImageQuality = Math.Max(10, settings.imageQuality);
            // Either password flag turns on encryption. A password whose flag is off is written as
            // an empty string below.
            bool security = settings.hasOpenPassword || settings.hasOwnerPassword;
            printer.PrinterSetting.Security = security;
            if (security)
            {
                printer.PrinterSetting.SecurityEncryption = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecEncryption.PRN_SEC_ENCRYPT_128BITS;
                printer.PrinterSetting.SecurityUserPassword = settings.hasOpenPassword ? settings.openPassword : "";
                printer.PrinterSetting.SecurityOwnerPassword = settings.hasOwnerPassword ? settings.ownerPassword : "";

                switch (settings.permissionPrinting)
                {
                    case (int)Settings.PermissionPrinting.NotAllowed:
                        printer.PrinterSetting.SecurityPrinting = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecPrintingPerm.PRN_SEC_PRINT_PERM_NONE;
                        break;
                    case (int)Settings.PermissionPrinting.LowResolution:
                        printer.PrinterSetting.SecurityPrinting = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecPrintingPerm.PRN_SEC_PRINT_PERM_LOWRES;
                        break;
                    case (int)Settings.PermissionPrinting.HighResolution:
                        printer.PrinterSetting.SecurityPrinting = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecPrintingPerm.PRN_SEC_PRINT_PERM_FULL;
                        break;
                }
                switch (settings.permissionExtraction)
                {
                    case (int)Settings.PermissionExtraction.NotAllowed:
                        printer.PrinterSetting.SecurityExtraction = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecExtractionPerm.PRN_SEC_EXTR_PERM_NONE;
                        break;
                    case (int)Settings.PermissionExtraction.Reading:
                        printer.PrinterSetting.SecurityExtraction = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecExtractionPerm.PRN_SEC_EXTR_PERM_ACCESSIBILITY;
                        break;
                    case (int)Settings.PermissionExtraction.ReadingAndModifying:
                        printer.PrinterSetting.SecurityExtraction = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecExtractionPerm.PRN_SEC_EXTR_PERM_FULL;
                        break;
                }
                // Each option sets the modification and annotation permissions as a pair.
                // Annotatable and Modifiable both allow no modification and differ only in
                // annotation rights; only Assemblable grants full modification.
                switch (settings.permissionModification)
                {
                    case (int)Settings.PermissionModification.Readable:
                        printer.PrinterSetting.SecurityModification = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecModificationPerm.PRN_SEC_MODIFY_PERM_NONE;
                        printer.PrinterSetting.SecurityAnnotation = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecAnnotationPerm.PRN_SEC_ANNOT_PERM_NONE;
                        break;
                    case (int)Settings.PermissionModification.Fillable:
                        printer.PrinterSetting.SecurityModification = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecModificationPerm.PRN_SEC_MODIFY_PERM_FORM;
                        printer.PrinterSetting.SecurityAnnotation = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecAnnotationPerm.PRN_SEC_ANNOT_PERM_NONE;
                        break;
                    case (int)Settings.PermissionModification.Annotatable:
                        printer.PrinterSetting.SecurityModification = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecModificationPerm.PRN_SEC_MODIFY_PERM_NONE;
                        printer.PrinterSetting.SecurityAnnotation = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecAnnotationPerm.PRN_SEC_ANNOT_PERM_FORM;
                        break;
                    case (int)Settings.PermissionModification.Modifiable:
                        printer.PrinterSetting.SecurityModification = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecModificationPerm.PRN_SEC_MODIFY_PERM_NONE;
                        printer.PrinterSetting.SecurityAnnotation = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecAnnotationPerm.PRN_SEC_ANNOT_PERM_FULL;
                        break;
                    case (int)Settings.PermissionModification.Assemblable:
                        printer.PrinterSetting.SecurityModification = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecModificationPerm.PRN_SEC_MODIFY_PERM_FULL;
                        printer.PrinterSetting.SecurityAnnotation = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnSecAnnotationPerm.PRN_SEC_ANNOT_PERM_FULL;
                        break;
                }
            }
            switch (settings.standardPdfA)
            {
                case (int)Settings.PdfAConformance.None:
                    printer.PrinterSetting.StandardPdfAConformance = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnPdfAConformance.prnPdfANone;
                    break;
                case (int)Settings.PdfAConformance.PdfA1b:
                    printer.PrinterSetting.StandardPdfAConformance = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnPdfAConformance.prnPdfA1b;
                    break;
            }
            switch (settings.standardPdfX)
            {
                case (int)Settings.PdfXConformance.None:
                    printer.PrinterSetting.StandardPdfXConformance = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnPdfXConformance.prnPdfXNone;
                    break;
                case (int)Settings.PdfXConformance.PdfX1a:
                    printer.PrinterSetting.StandardPdfXConformance = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnPdfXConformance.prnPdfX1a;
                    break;
                case (int)Settings.PdfXConformance.PdfX3:
                    printer.PrinterSetting.StandardPdfXConformance = TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnPdfXConformance.prnPdfX3;
                    break;
            }
            // This has to come after the security block above, because it overrides Security to
            // false whenever a PDF/A or PDF/X standard is chosen, even if passwords were set.
            if (settings.standardPdfA != (int)Settings.PdfAConformance.None || settings.standardPdfX != (int)Settings.PdfXConformance.None)
            {
                printer.PrinterSetting.Security = false;
            }
            // With neither PDF/X nor CMYK requested, the profile is cleared so that no CMYK
            // profile is applied.
            if (settings.standardPdfX == (int)Settings.PdfXConformance.None && !settings.useCMYK)
            {

                printer.PrinterSetting.StandardCmykProfile = "";
            }
            // A profile is chosen for any PDF/X value ordered above None, or for PDF/A when CMYK
            // is also requested. For example, PDF/A-1b with useCMYK and CoatedFOGRA39 selected
            // sets "CoatedFOGRA39.icc".
            if (settings.standardPdfX > (int)Settings.PdfXConformance.None || (settings.standardPdfA > (int)Settings.PdfAConformance.None && settings.useCMYK))
            {
                switch (settings.selectedCMYK)
                {
                    case (int)Settings.CMYKSet.CoatedFOGRA27:
                        printer.PrinterSetting.StandardCmykProfile = "CoatedFOGRA27.icc";
                        break;
                    case (int)Settings.CMYKSet.CoatedFOGRA39:
                        printer.PrinterSetting.StandardCmykProfile = "CoatedFOGRA39.icc";
                        break;
                    case (int)Settings.CMYKSet.JapColor2001Coated:
                        printer.PrinterSetting.StandardCmykProfile = "JapanColor2001Coated.icc";
                        break;
                    case (int)Settings.CMYKSet.JapColor2001Uncoated:
                        printer.PrinterSetting.StandardCmykProfile = "JapanColor2001Uncoated.icc";
                        break;
                    case (int)Settings.CMYKSet.JapColor2002Newspaper:
                        printer.PrinterSetting.StandardCmykProfile = "JapanColor2002Newspaper.icc";
                        break;
                    case (int)Settings.CMYKSet.JapanWebCoated:
                        printer.PrinterSetting.StandardCmykProfile = "JapanWebCoated.icc";
                        break;
                    case (int)Settings.CMYKSet.UncoatedFOGRA29:
                        printer.PrinterSetting.StandardCmykProfile = "UncoatedFOGRA29.icc";
                        break;
                    case (int)Settings.CMYKSet.USSheetfedCoated:
                        printer.PrinterSetting.StandardCmykProfile = "USSheetfedCoated.icc";
                        break;
                    case (int)Settings.CMYKSet.USSheetfedUncoated:
                        printer.PrinterSetting.StandardCmykProfile = "USSheetfedUncoated.icc";
                        break;
                    case (int)Settings.CMYKSet.USWebCoatedSWOP:
                        printer.PrinterSetting.StandardCmykProfile = "USWebCoatedSWOP.icc";
                        break;
                    case (int)Settings.CMYKSet.USWebUncoated:
                        printer.PrinterSetting.StandardCmykProfile = "USWebUncoated.icc";
                        break;
                    case (int)Settings.CMYKSet.WebCoatedFOGRA28:
                        printer.PrinterSetting.StandardCmykProfile = "WebCoatedFOGRA28.icc";
                        break;
                }
            }
            // Save is called once, after every assignment above, so all settings are committed
            // together.
            printer.PrinterSetting.Save();
        }
        
        public delegate void ConversionStartedDelegate();

        
        public delegate void ConversionEndedDelegate();

        
        /// <summary>
        /// fileIndex and filesCount let a listener show progress across a batch as well as within
        /// one file.
        /// </summary>
        public delegate void FilesProgressDelegate(string filename, int fileIndex, int filesCount);

        
        public delegate void PagesProgressDelegate(int pageIndex);

        
        /// <summary>
        /// Carries the print job's result code and message for the named file. ArchiveOneDoc reuses
        /// it with an undefined result and its own message.
        /// </summary>
        public delegate void LogDelegate(string filename, TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnConversionResult result, string message);

        public delegate void StopDelegate();

        
        /// <summary>
        /// Returns 0 and does nothing else. Of all the monitor callbacks, only the page-start
        /// handler returns anything other than 0.
        /// </summary>
        private int PrintJobMonitor_OnPrinterInit(int uID, TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.PrintJobInfo jobInfo)
        {
            return 0;
        }

        
        private int PrintJobMonitor_OnPrinterStart(int uID)
        {
            return 0;
        }

        
        /// <summary>
        /// Raised by the print job at each page. It reports the page number to PagesProgress, then
        /// returns -1 once Cancel has been called and 0 otherwise. This return value is the only
        /// place where the cancelled flag is read.
        /// </summary>
        private int PrintJobMonitor_OnPageStart(int uID, int pageNumber)
        {
            if (PagesProgress != null)
            {
                PagesProgress(pageNumber);
            }
            return cancelled ? -1 : 0;
        }

        
        private int PrintJobMonitor_OnPrinterUpdate(int uID, TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.PrintJobInfo jobInfo)
        {
            return 0;
        }

        
        private int PrintJobMonitor_OnPrinterEnd(int uID, int errCode)
        {
            return 0;
        }

        
        /// <summary>
        /// The add and remove accessors are synchronized on the instance, so concurrent subscribers
        /// cannot lose each other's handlers. Code that raises the event reads the backing field
        /// without that lock.
        /// </summary>
        public event PagesProgressDelegate OnPageProgress
        {
          [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.Synchronized
          )]
            add { PagesProgress += value; }
          [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.Synchronized
          )]
            remove { PagesProgress -= value; }
        }
        
        /// <summary>
        /// Uses the same synchronized accessor pattern as OnPageProgress, backed by the Log field.
        /// </summary>
        public event LogDelegate OnLog
        {
          [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.Synchronized
          )]
            add { Log += value; }
          [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.Synchronized
          )]
            remove { Log -= value; }
        }

        
        /// <summary>
        /// Only sets the flag, which takes effect at the next page-start callback. ConvertOneDoc
        /// clears the flag when it starts, so a Cancel made before a conversion begins is lost.
        /// </summary>
        public void Cancel()
        {
            cancelled = true;
        }

        
        /// <summary>
        /// The timeouts are applied to the job each time. An exception from PrintOut is swallowed,
        /// and the job's own result code decides the outcome. Log is called at most once per call,
        /// and true is returned only when the result code is 0.
        /// </summary>
        public bool ConvertOneDoc(string inputPathname, string outputPathname)
        {
            cancelled = false;
            // This prevents a second Log call after the catch block has already reported the
            // failure.
            bool logged = false;
            try
            {
                printer.PrintJob.FileConversionTimeout = fileConversionTimeout;
                printer.PrintJob.PageConversionTimeout = pageConversionTimeout;
                printer.PrintJob.PrintOut(inputPathname, outputPathname);
            }
            catch
            {
                if (Log != null)
                {
                    Log(inputPathname, printer.PrintJob.ConversionResult, printer.PrintJob.ConversionResultMessage);
                    logged = true;
                }
            }
            if (Log != null && !logged)
            {
                Log(inputPathname, printer.PrintJob.ConversionResult, printer.PrintJob.ConversionResultMessage);
            }
            // The result is read even after an exception, so the return value and the logged
            // result always agree.
            return printer.PrintJob.ConversionResult == 0;
        }

        
        /// <summary>
        /// Any existing file at the archive path is removed first, so that the move does not
        /// collide with it. Failures in that step are ignored, and failures in the move are
        /// reported through Log.
        /// </summary>
        public void ArchiveOneDoc(string inputPathname, string archivePathname, string archiveFolder)
        {
            try
            {
                if (File.Exists(archivePathname))
                {
                    // Resetting the attributes to just Archive clears flags such as read-only that
                    // would make the following Delete fail.
                    File.SetAttributes(archivePathname, FileAttributes.Archive);
                    File.Delete(archivePathname);
                }
            }
            catch
            {
            }
            try
            {
                // A missing or empty archive folder is thrown as an exception so that it shares
                // the catch path and log message with a failed move.
                if (archiveFolder == null || archiveFolder == "" || !Directory.Exists(archiveFolder))
                {
                    throw new DirectoryNotFoundException();	
                }
                File.Move(inputPathname, archivePathname);
            }
            catch
            {
                if (Log != null)
                {
                    Log(inputPathname, TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.prnConversionResult.prnConvUndefined, "Error archiving file");
                }
            }
        }

        private const int secondsToMilliseconds = 1000;
        /// <summary>
        /// The object name passed to the loader when the constructor is asked to use it.
        /// </summary>
        public const string printerObjectName = "easyPDF.Printer.easyPDFSrv.6";
        
        /// <summary>
        /// The printer whose paper list GetPaperSizeInteger searches.
        /// </summary>
        public const string printerName = "easyPDF Server 6";

        
        /// <summary>
        /// Assigned only when the constructor's useLoader is true; it stays null otherwise.
        /// </summary>
        TORMENEX.easyPDF6.Interop.EasyPDFLoader.easyPDFSrv.Loader loader;

        
        TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.Printer printer;

        /// <summary>
        /// Written by Cancel and ConvertOneDoc and read by the page-start callback, which may run
        /// while a conversion is in progress.
        /// </summary>
        bool cancelled;
        
        /// <summary>
        /// Held in milliseconds, converted once in ApplySettings.
        /// </summary>
        int fileConversionTimeout;
        
        int pageConversionTimeout;

        /// <summary>
        /// Backing field for OnPageProgress; it is null until a handler subscribes, so callers
        /// check it before invoking.
        /// </summary>
        PagesProgressDelegate PagesProgress;

        /// <summary>
        /// Backing field for OnLog; it is null-checked before each call, so logging is skipped when
        /// no handler is attached.
        /// </summary>
        LogDelegate Log;

        /// <summary>
        /// The order matters: the printer must exist before its monitor events can be hooked, and
        /// ApplySettings runs last because it writes to and saves the printer's settings.
        /// </summary>
        public Converter(Settings settings, bool useLoader, int productID)
        {
            if (useLoader)
            {
                loader = new TORMENEX.easyPDF6.Interop.EasyPDFLoader.easyPDFSrv.Loader();
                // LoadObject returns a general object that is cast to the printer interface. The
                // cast throws if the object is not a printer.
                printer = (TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.Printer)loader.LoadObject(printerObjectName);
            }
            else
            {
                printer = new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.Printer();
            }
            // Each of the five monitor events is bound to a handler in this class, so the job's
            // callbacks reach the page-progress and cancel logic above.
            TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_Event monitor = printer.PrintJob.PrintJobMonitor;
            monitor.OnPrinterInit += new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterInitEventHandler(PrintJobMonitor_OnPrinterInit);
            monitor.OnPrinterStart += new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterStartEventHandler(PrintJobMonitor_OnPrinterStart);
            monitor.OnPageStart += new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPageStartEventHandler(PrintJobMonitor_OnPageStart);
            monitor.OnPrinterUpdate += new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterUpdateEventHandler(PrintJobMonitor_OnPrinterUpdate);
            monitor.OnPrinterEnd += new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv._IPrintJobMonitorEvents_OnPrinterEndEventHandler(PrintJobMonitor_OnPrinterEnd);
            ApplySettings(settings);
        }

    }
}
