// Stand-in for the desktop PDF printer's interop (see ../Printer.cs): its types that the first commit lacks.
namespace TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFBatch
{
    public enum prnFontEmbedding
    {
        prnFontEmbeddingFlag_EmbedAll
    }

    public enum prnPaperOrientation
    {
        prnPaperOrientationPortrait,
        prnPaperOrientationLandscape
    }

    public enum prnImageCompression
    {
        prnImageCompressionNone,
        prnImageCompressionJPEG,
        prnImageCompressionZIP
    }

    public enum prnPdfAConformance
    {
        prnPdfAConformanceNone,
        prnPdfAConformancePDF_A2B
    }

    public enum prnPdfXConformance
    {
        prnPdfXConformanceNone,
        prnPdfXConformancePDF_X1A2001,
        prnPdfXConformancePDF_X4
    }

    public enum prnConversionResult
    {
        prnConversionResultOk,
        prnConversionResultFailed,
        prnConversionResultCanceled
    }

    public partial class PrintJob
    {
        // This printer's names for what the shared stand-in tells apart.
        internal const string MonitorEventsGuid = "2094D47E-ECC2-4EB1-8C55-646A81B50866";
        private const prnConversionResult Succeeded = prnConversionResult.prnConversionResultOk;
        private const prnConversionResult Failed = prnConversionResult.prnConversionResultFailed;
        private const prnConversionResult Canceled = prnConversionResult.prnConversionResultCanceled;
        private const prnPaperOrientation Landscape = prnPaperOrientation.prnPaperOrientationLandscape;
    }
}
