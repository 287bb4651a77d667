// Stand-in for the service printer's COM loader: it makes the stand-in printer of ../../EasyPDFPrinter.
using System.Runtime.InteropServices;

namespace TORMENEX.easyPDF6.Interop.EasyPDFLoader.easyPDFSrv
{
	public class Loader
	{
		private const string printerProgId = "easyPDF.Printer.easyPDFSrv.6";

		public object LoadObject(string progId)
		{
			if (progId == printerProgId)
				return new TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv.Printer();

			// As COM answers for a ProgID it does not know: REGDB_E_CLASSNOTREG.
			throw new COMException("Class not registered", unchecked((int)0x80040154));
		}
	}
}
