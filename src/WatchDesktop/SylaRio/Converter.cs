/*
 * Wraps an easyPDF printer object that converts files to PDF through a virtual printer, and moves
 * source files into an archive folder. The constructor subscribes to the print job monitor's
 * events and then applies a Settings object once, so every later conversion uses those stored
 * printer settings. ConvertOneDoc runs one synchronous print job and reports its outcome through
 * OnLog. While the job runs, the page-start callback raises OnPageProgress and checks the
 * cancelled flag, which Cancel sets and the next ConvertOneDoc clears.
 */
using System;
using System.IO;
using System.Drawing.Printing;
using WatchShared;
using WatchDesktop.Properties;
using TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFBatch;

namespace SylaRio
{
  public class Converter
  {
    /// <summary>
    /// Settings hold timeouts in seconds and the print job expects milliseconds, so a 30 second
    /// setting becomes 30000.
    /// </summary>
    private const int secondsToMilliseconds = 1000;
    public const string printerName = "easyPDF Batch 6";
    /// <summary>
    /// The one printer object shared by the settings code, conversions and monitor callbacks. It is
    /// created in the constructor and lives as long as the converter.
    /// </summary>
    private Printer printer;
    /// <summary>
    /// Set by Cancel and read in the page-start callback. Each ConvertOneDoc call resets it, so a
    /// Cancel made between jobs does not carry over to the next file.
    /// </summary>
    private bool cancelled;
    private int fileConversionTimeout;
    private int pageConversionTimeout;

    public delegate void FilesProgressDelegate(string filename, int fileIndex, int filesCount);
    public delegate void ConversionStartedDelegate();
    public delegate void PagesProgressDelegate(int pageIndex);
    public delegate void ConversionEndedDelegate();
    public delegate void LogDelegate(string filename, prnConversionResult result, string message);
    public delegate void StopDelegate();

    /// <summary>
    /// The events use explicit add and remove accessors over private delegate fields, so the class
    /// can null-check and invoke the field directly.
    /// </summary>
    private PagesProgressDelegate OnPageProgressLocal;
    public event PagesProgressDelegate OnPageProgress
    {
      add { OnPageProgressLocal += value; }
      remove { OnPageProgressLocal -= value; }
    }

    private LogDelegate OnLogLocal;
    public event LogDelegate OnLog
    {
      add { OnLogLocal += value; }
      remove { OnLogLocal -= value; }
    } 

    public Converter(Settings settings, int productID)
    {
      printer = new Printer();
      _IPrintJobMonitorEvents_Event monitor = printer.PrintJob.PrintJobMonitor;
      // The monitor handlers must be attached before any PrintOut call, or page progress and
      // cancellation would never reach this class.
      monitor.OnPrinterInit += new _IPrintJobMonitorEvents_OnPrinterInitEventHandler(PrintJobMonitor_OnPrinterInit);
      monitor.OnPrinterStart += new _IPrintJobMonitorEvents_OnPrinterStartEventHandler(PrintJobMonitor_OnPrinterStart);
      monitor.OnPageStart += new _IPrintJobMonitorEvents_OnPageStartEventHandler(PrintJobMonitor_OnPageStart);
      monitor.OnPrinterUpdate += new _IPrintJobMonitorEvents_OnPrinterUpdateEventHandler(PrintJobMonitor_OnPrinterUpdate);
      monitor.OnPrinterEnd += new _IPrintJobMonitorEvents_OnPrinterEndEventHandler(PrintJobMonitor_OnPrinterEnd);
      ApplySettings(settings);
    }
    
    /// <summary>
    /// Looks up the printer's numeric paper code by paper name, or -1 when the name is not one of
    /// the printer's paper sizes or the printer's paper list cannot be read.
    /// </summary>
    private int GetPaperSizeInteger(string paperName)
    {
      PrintDocument doc = new PrintDocument();
      try
      {
        doc.PrinterSettings.PrinterName = printerName;

        // The printer's PaperSizes list is searched for an exact, case-sensitive name match. Any
        // exception while the printer name is set or the list is read is swallowed, and the method
        // falls through to -1.
        foreach (PaperSize paperSize in doc.PrinterSettings.PaperSizes)
        {
          if (paperSize.PaperName == paperName)
            return paperSize.RawKind;
        }
      }
      catch { }

      return -1;
    }

    private void ApplySettings(Settings settings)
    {
      /* Basic Conversion */
      fileConversionTimeout = settings.fileConversionTimeout * secondsToMilliseconds;
      pageConversionTimeout = settings.pageConversionTimeout * secondsToMilliseconds;
      printer.PrinterSetting.FontEmbedding = prnFontEmbedding.prnFontEmbeddingFlag_EmbedAll;

      int paperSizeInt = GetPaperSizeInteger(settings.paperSize);
      // A result of -1 (no match) or 0 leaves the printer's current paper size unchanged.
      if(paperSizeInt > 0)
        printer.PrinterSetting.LayoutPaperSize = paperSizeInt;

      // Only 0 selects portrait; any other value, not just 1, gives landscape.
      printer.PrinterSetting.LayoutPaperOrientation = settings.paperOrientation == 0 ? prnPaperOrientation.prnPaperOrientationPortrait : prnPaperOrientation.prnPaperOrientationLandscape;

      /* Metadata */
      bool useMetadata = (settings.metadataTitle != "" || settings.metadataAuthor != "" || settings.metadataSubject != "" || settings.metadataKeywords != "");
      printer.PrinterSetting.MetaData = useMetadata;
      
      if (useMetadata)
      {
        printer.PrinterSetting.MetaDataTitle = settings.metadataTitle;
        printer.PrinterSetting.MetaDataAuthor = settings.metadataAuthor;
        printer.PrinterSetting.MetaDataSubject = settings.metadataSubject;
        printer.PrinterSetting.MetaDataKeywords = settings.metadataKeywords;
      }

      /* Image Compression */
      switch (settings.imageCompression)
      {
        case 0: printer.PrinterSetting.ImageCompression = prnImageCompression.prnImageCompressionJPEG; break;
        case 1: printer.PrinterSetting.ImageCompression = prnImageCompression.prnImageCompressionNone; break;
        case 2: printer.PrinterSetting.ImageCompression = prnImageCompression.prnImageCompressionZIP; break;
      }

      // Quality is floored at 10, so a setting of 0 or 5 is stored as 10, while 80 passes through
      // unchanged.
      printer.PrinterSetting.ImageQuality = Math.Max(10, settings.imageQuality);

      /* Security */
      bool useSecurity = settings.hasOpenPassword || settings.hasOwnerPassword;
      printer.PrinterSetting.Security = useSecurity;

      if (useSecurity)
      {
        printer.PrinterSetting.SecurityEncryption = prnSecEncryption.PRN_SEC_ENCRYPT_128BITS;
        // Only enabled passwords are applied. For example, an owner password with no open password
        // lets the PDF open without a prompt but still restricts permissions.
        printer.PrinterSetting.SecurityUserPassword = settings.hasOpenPassword ? settings.openPassword : "";
        printer.PrinterSetting.SecurityOwnerPassword = settings.hasOwnerPassword ? settings.ownerPassword : "";

        switch (settings.permissionPrinting)
        {
          case 0: printer.PrinterSetting.SecurityPrinting = prnSecPrintingPerm.PRN_SEC_PRINT_PERM_FULL; break;
          case 1: printer.PrinterSetting.SecurityPrinting = prnSecPrintingPerm.PRN_SEC_PRINT_PERM_LOWRES; break;
          case 2: printer.PrinterSetting.SecurityPrinting = prnSecPrintingPerm.PRN_SEC_PRINT_PERM_NONE; break;
        }

        switch (settings.permissionExtraction)
        {
          case 0: printer.PrinterSetting.SecurityExtraction = prnSecExtractionPerm.PRN_SEC_EXTR_PERM_FULL; break;
          case 1: printer.PrinterSetting.SecurityExtraction = prnSecExtractionPerm.PRN_SEC_EXTR_PERM_ACCESSIBILITY; break;
          case 2: printer.PrinterSetting.SecurityExtraction = prnSecExtractionPerm.PRN_SEC_EXTR_PERM_NONE; break;
        }

        // The modification and annotation levels are set together. For example, case 2 keeps
        // assembly rights but limits annotation to form filling, and case 4 removes both.
        switch (settings.permissionModification)
        {
          case 0:
            printer.PrinterSetting.SecurityModification = prnSecModificationPerm.PRN_SEC_MODIFY_PERM_ASSEMBLY;
            printer.PrinterSetting.SecurityAnnotation = prnSecAnnotationPerm.PRN_SEC_ANNOT_PERM_FULL;
            break;
          case 1:
            printer.PrinterSetting.SecurityModification = prnSecModificationPerm.PRN_SEC_MODIFY_PERM_INSERT_DELETE;
            printer.PrinterSetting.SecurityAnnotation = prnSecAnnotationPerm.PRN_SEC_ANNOT_PERM_FULL;
            break;
          case 2:
            printer.PrinterSetting.SecurityModification = prnSecModificationPerm.PRN_SEC_MODIFY_PERM_ASSEMBLY;
            printer.PrinterSetting.SecurityAnnotation = prnSecAnnotationPerm.PRN_SEC_ANNOT_PERM_FORM;
            break;
          case 3:
            printer.PrinterSetting.SecurityModification = prnSecModificationPerm.PRN_SEC_MODIFY_PERM_ASSEMBLY;
            printer.PrinterSetting.SecurityAnnotation = prnSecAnnotationPerm.PRN_SEC_ANNOT_PERM_NONE;
            break;
          case 4:
            printer.PrinterSetting.SecurityModification = prnSecModificationPerm.PRN_SEC_MODIFY_PERM_NONE;
            printer.PrinterSetting.SecurityAnnotation = prnSecAnnotationPerm.PRN_SEC_ANNOT_PERM_NONE;
            break;
        }
      }

      switch (settings.standardPdfA)
      {
        case 0: printer.PrinterSetting.StandardPdfAConformance = prnPdfAConformance.prnPdfAConformanceNone; break;
        case 1: printer.PrinterSetting.StandardPdfAConformance = prnPdfAConformance.prnPdfAConformancePDF_A2B; break;
      }

      switch (settings.standardPdfX)
      {
        case 0: printer.PrinterSetting.StandardPdfXConformance = prnPdfXConformance.prnPdfXConformanceNone; break;
        case 1: printer.PrinterSetting.StandardPdfXConformance = prnPdfXConformance.prnPdfXConformancePDF_X1A2001; break;
        case 2: printer.PrinterSetting.StandardPdfXConformance = prnPdfXConformance.prnPdfXConformancePDF_X4; break;
      }

      // This runs after the security block, so any PDF/A or PDF/X choice turns encryption off
      // again, even when passwords were configured. The order of these two steps matters.
      if (settings.standardPdfA != 0 || settings.standardPdfX != 0)
      {
        printer.PrinterSetting.Security = false;
      }

      // Clears the CMYK profile only when neither PDF/X nor CMYK is requested. With PDF/A off,
      // PDF/X off and useCMYK on, neither this block nor the next one runs, so the previously
      // stored profile stays.
      if (settings.standardPdfX == 0 && !settings.useCMYK)
      {
        printer.PrinterSetting.StandardCmykProfile = "";
      }

      // A profile is required for any PDF/X level, but for PDF/A only when CMYK is requested. For
      // example, standardPdfA=1, useCMYK=true and selectedCMYK=1 selects CoatedFOGRA39.icc.
      if (settings.standardPdfX > 0 || (settings.standardPdfA > 0 && settings.useCMYK))
      {
        switch (settings.selectedCMYK)
        {
          case 0: printer.PrinterSetting.StandardCmykProfile = "CoatedFOGRA27.icc"; break;
          case 1: printer.PrinterSetting.StandardCmykProfile = "CoatedFOGRA39.icc"; break;
          case 2: printer.PrinterSetting.StandardCmykProfile = "JapanColor2001Coated.icc"; break;
          case 3: printer.PrinterSetting.StandardCmykProfile = "JapanColor2001Uncoated.icc"; break;
          case 4: printer.PrinterSetting.StandardCmykProfile = "JapanColor2002Newspaper.icc"; break;
          case 5: printer.PrinterSetting.StandardCmykProfile = "JapanWebCoated.icc"; break;
          case 6: printer.PrinterSetting.StandardCmykProfile = "UncoatedFOGRA29.icc"; break;
          case 7: printer.PrinterSetting.StandardCmykProfile = "USSheetfedCoated.icc"; break;
          case 8: printer.PrinterSetting.StandardCmykProfile = "USSheetfedUncoated.icc"; break;
          case 9: printer.PrinterSetting.StandardCmykProfile = "USWebCoatedSWOP.icc"; break;
          case 10: printer.PrinterSetting.StandardCmykProfile = "USWebUncoated.icc"; break;
          case 11: printer.PrinterSetting.StandardCmykProfile = "WebCoatedFOGRA28.icc"; break;
        }
      }
      
      // Every change above goes to the printer's settings object. Save is called once at the end
      // so that they are persisted together.
      printer.PrinterSetting.Save();
    }
    /// <summary>
    /// Convert one file into pdf, using easyPDF Printer and its settings
    /// </summary>
    /// <param name="inputPathname">pathname of the file to convert</param>
    /// <param name="outputPathname">pathname of the created pdf</param>
    /// <returns>true if the conversion succeded</returns>
    public bool ConvertOneDoc(string inputPathname, string outputPathname)
    {
      // Clears any earlier Cancel, so cancellation only affects the job that is running when
      // Cancel is called.
      cancelled = false;
      bool logged = false;

      try
      {
        // The timeouts are applied to the print job on every call.
        printer.PrintJob.FileConversionTimeout = fileConversionTimeout;
        printer.PrintJob.PageConversionTimeout = pageConversionTimeout;

        // This is a blocking conversion. Page callbacks, and therefore OnPageProgress and the
        // cancel check, happen while this call runs.
        printer.PrintJob.PrintOut(inputPathname, outputPathname);
      }
      catch
      {
        // If PrintOut throws, the job's result code and message are logged here. The logged flag
        // stops the same file from being reported twice by the later block.
        if (OnLogLocal != null)
        {
          OnLogLocal(inputPathname, printer.PrintJob.ConversionResult, printer.PrintJob.ConversionResultMessage);
          logged = true;
        }
      }

      // A normal completion is logged here with its result, including failures reported through
      // the result code rather than an exception.
      if (OnLogLocal != null && !logged)
      {
        OnLogLocal(inputPathname, printer.PrintJob.ConversionResult, printer.PrintJob.ConversionResultMessage);
      }

      // Success is judged only by the print job's result code, never by whether an exception was
      // thrown. A cancelled or timed-out job that returns normally therefore yields false.
      return printer.PrintJob.ConversionResult == prnConversionResult.prnConversionResultOk;
    }

    public void ArchiveOneDoc(string inputPathname, string archivePathname, string archiveFolder)
    {
      try
      {
        // Any existing file at the destination is removed first, because File.Move fails when the
        // target exists. Setting only the Archive attribute clears flags such as read-only, which
        // would otherwise block the delete. Errors at this step are ignored.
        if (File.Exists(archivePathname))
        {
          File.SetAttributes(archivePathname, FileAttributes.Archive);
          File.Delete(archivePathname);
        }
      }
      catch { }

      try
      {
        // The folder is checked separately from archivePathname. A null, empty or missing folder
        // is turned into an exception, so it takes the same logging path as a failed move.
        if (archiveFolder == null || archiveFolder == "" || !Directory.Exists(archiveFolder))
          throw new DirectoryNotFoundException();
        
        File.Move(inputPathname, archivePathname);
      }
      catch
      {
        if (OnLogLocal != null)
        {
          // Archive failures reuse the conversion log with a Failed result, so listeners see them
          // like a failed conversion of inputPathname.
          OnLogLocal(inputPathname, prnConversionResult.prnConversionResultFailed, "Error archiving file");
        }
      }
    }

    private int PrintJobMonitor_OnPrinterInit(int uID, PrintJobInfo jobInfo)
    {
      return 0;
    }

    private int PrintJobMonitor_OnPrinterStart(int uID)
    {
      return 0;
    }

    /// <summary>
    /// OnPageProgress is raised before the cancel check, so listeners still receive the page number
    /// of the page at which a cancel takes effect.
    /// </summary>
    private int PrintJobMonitor_OnPageStart(int uID, int pageNumber)
    {
      if (OnPageProgressLocal != null)
        OnPageProgressLocal(pageNumber);

      // The return value goes back to the print job monitor: -1 once Cancel has been called, 0
      // otherwise.
      if (cancelled)
        return -1;
      
      return 0;
    }

    private int PrintJobMonitor_OnPrinterUpdate(int uID, PrintJobInfo jobInfo)
    {
      return 0;
    }

    private int PrintJobMonitor_OnPrinterEnd(int uID, int errCode)
    {
      return 0;
    }
    
    /// <summary>
    /// Only sets the flag. The job itself reacts at its next page-start callback, and a job already
    /// past its last page start runs to completion.
    /// </summary>
    public void Cancel()
    {
      cancelled = true;
    }
  }
}
