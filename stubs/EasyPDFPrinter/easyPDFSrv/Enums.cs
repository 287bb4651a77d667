// Stand-in for the service PDF printer's interop (see ../Printer.cs): its types that the first commit lacks.
namespace TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv
{
	public enum prnFontEmbedding
	{
		prnEmbeddingForceEmbed
	}

	public enum prnPaperOrientation
	{
		prnOpPortrait,
		prnOpLandscape
	}

	public enum prnImageCompression
	{
		prnCompFlate,
		prnCompJpeg,
		prnCompJpeg2000
	}

	public enum prnPdfAConformance
	{
		prnPdfANone,
		prnPdfA1b
	}

	public enum prnPdfXConformance
	{
		prnPdfXNone,
		prnPdfX1a,
		prnPdfX3
	}

	public enum prnConversionResult
	{
		prnConvSuccess = 0,
		prnConvFailed,
		prnConvCanceled,
		prnConvUndefined
	}

	public partial class PrintJob
	{
		// This printer's names for what the shared stand-in tells apart.
		internal const string MonitorEventsGuid = "AF09203D-968A-4158-A969-6FDC16872256";
		private const prnConversionResult Succeeded = prnConversionResult.prnConvSuccess;
		private const prnConversionResult Failed = prnConversionResult.prnConvFailed;
		private const prnConversionResult Canceled = prnConversionResult.prnConvCanceled;
		private const prnPaperOrientation Landscape = prnPaperOrientation.prnOpLandscape;
	}
}
