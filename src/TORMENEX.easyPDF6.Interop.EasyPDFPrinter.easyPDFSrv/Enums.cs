namespace TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFSrv
{

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("9ED6F1AE-7048-48B1-AD34-82580344DA26")]
	public enum prnResult
	{
		/// <summary>
		/// These values are HRESULTs, so every one has the sign bit set and is negative as an
		/// Int32. This first one is 0x8004FFFF (0x80040000 + 0xFFFF), and each later member counts
		/// up by one. The numbers must match the COM type library exactly, so never renumber or
		/// reorder them.
		/// </summary>
		PRN_R_UNKNOWN = -2147155969,
		/// <summary>
		/// From here on the codes cross into 0x8005xxxx: 0x80050000 is 0x8004FFFF + 1. Only the
		/// consecutive run is shared with the first member.
		/// </summary>
		PRN_R_INTERNAL = -2147155968,
		PRN_R_INVALID_PARAM = -2147155967,
		PRN_R_SETUP_INVALID = -2147155966,
		PRN_R_LICENSE_INVALID = -2147155965,
		PRN_R_LICENSE_EXPIRED = -2147155964,
		PRN_R_PRINTER_ACCESS_DENIED = -2147155963,
		PRN_R_PRINTER_NOT_FOUND = -2147155962,
		PRN_R_CANCELED = -2147155961,
		PRN_R_USER_CANCELED = -2147155960,
		PRN_R_OUT_OF_MEMORY = -2147155959,
		PRN_R_CONVERSION_FAILED = -2147155958,
		PRN_R_OPEN_INFILE = -2147155957,
		PRN_R_CREATE_OUTFILE = -2147155956,
		PRN_R_CREATE_TEMPFILE = -2147155955,
		PRN_R_REGISTRY_ACCESS_DENIED = -2147155954,
		PRN_R_FEATURE_NOT_ENABLED = -2147155953,
		PRN_R_FONT_EMBED_FAILED = -2147155952,
		PRN_R_UNSUPPORTED_ICC = -2147155951,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("6DD76CBF-EFEA-459B-A49E-D8FBEC7CAC7F")]
	public enum prnRevisionMode
	{
		/// <summary>
		/// Enum values cross COM as plain integers. A renumbered member would be read as a
		/// different option without any error.
		/// </summary>
		PRN_DEFAULT_REVISION = 0,
		PRN_INLINE_REVISION = 1,
		PRN_BALLOON_REVISION = 2,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("6BF8BBDF-BFB7-4027-997C-393DA4C6A6AC")]
	public enum prnSecAnnotationPerm
	{
		/// <summary>
		/// The field default of zero is FULL, so permissions left unset grant full annotation
		/// rights.
		/// </summary>
		PRN_SEC_ANNOT_PERM_FULL = 0,
		PRN_SEC_ANNOT_PERM_NONE = 1,
		PRN_SEC_ANNOT_PERM_FORM = 2,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("913E21A5-C2C4-42D7-B01C-E5AB778F1738")]
	public enum prnSecEncryption
	{
		/// <summary>
		/// A zero-initialized field selects 40-bit encryption, not 128-bit.
		/// </summary>
		PRN_SEC_ENCRYPT_40BITS = 0,
		PRN_SEC_ENCRYPT_128BITS = 1,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("E4C54AA1-91F1-403C-9BAD-391B37240E48")]
	public enum prnSecExtractionPerm
	{
		/// <summary>
		/// NONE is 1, not 0, so default(prnSecExtractionPerm) permits full extraction.
		/// </summary>
		PRN_SEC_EXTR_PERM_FULL = 0,
		PRN_SEC_EXTR_PERM_NONE = 1,
		PRN_SEC_EXTR_PERM_ACCESSIBILITY = 2,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("7BD9136E-D511-47B8-9189-E72C3943CC59")]
	public enum prnSecModificationPerm
	{
		/// <summary>
		/// As with the other permission enums, zero means FULL.
		/// </summary>
		PRN_SEC_MODIFY_PERM_FULL = 0,
		PRN_SEC_MODIFY_PERM_NONE = 1,
		PRN_SEC_MODIFY_PERM_ASSEMBLY = 2,
		PRN_SEC_MODIFY_PERM_FORM = 3,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("2994E216-6BBB-4459-BB75-5568D1CAAE60")]
	public enum prnSecPrintingPerm
	{
		/// <summary>
		/// As with the other permission enums, zero means FULL.
		/// </summary>
		PRN_SEC_PRINT_PERM_FULL = 0,
		PRN_SEC_PRINT_PERM_NONE = 1,
		PRN_SEC_PRINT_PERM_LOWRES = 2,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("982B9598-AAC9-482E-8EFB-2F4231EB7AB6")]
	public enum prnSigKeyLength
	{
		/// <summary>
		/// These are ordinals, not bit counts. Passing 1024 or 2048 directly is outside the defined
		/// range; use the member instead.
		/// </summary>
		PRN_SIG_KEYLEN_1024 = 0,
		PRN_SIG_KEYLEN_2048 = 1,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("946FDDF2-187A-4862-9EDB-DED17C298908")]
	public enum prnStampHPosition
	{
		/// <summary>
		/// Stamp and watermark position enums share the same 0/1/2 layout, but they are separate
		/// COM types with separate GUIDs.
		/// </summary>
		PRN_STAMP_HPOS_LEFT = 0,
		PRN_STAMP_HPOS_CENTER = 1,
		PRN_STAMP_HPOS_RIGHT = 2,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("C062B34E-29A6-42FA-B414-9780D2789079")]
	public enum prnStampVPosition
	{
		PRN_STAMP_VPOS_TOP = 0,
		PRN_STAMP_VPOS_CENTER = 1,
		PRN_STAMP_VPOS_BOTTOM = 2,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("4035119F-F86D-4E98-895F-5D8861685E62")]
	public enum prnStampZOrder
	{
		/// <summary>
		/// Zero places the stamp on top of the page content.
		/// </summary>
		PRN_STAMP_ZORDER_TOP = 0,
		PRN_STAMP_ZORDER_BOTTOM = 1,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("CAE1574A-CA65-4982-96BF-A4D2FBBA31D1")]
	public enum prnUserGroup
	{
		/// <summary>
		/// Zero is UNKNOWN. A default-valued field cannot be taken to mean a real group.
		/// </summary>
		PRN_GROUP_UNKNOWN = 0,
		PRN_GROUP_GUESTS = 1,
		PRN_GROUP_USERS = 2,
		PRN_GROUP_POWER_USERS = 3,
		PRN_GROUP_ADMINISTRATORS = 4,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("AC01B873-58F5-4F62-8DFD-7E2FDAC6E7F6")]
	public enum prnViewerMagnification
	{
		/// <summary>
		/// Zero leaves the choice to the viewer's own default.
		/// </summary>
		PRN_VIEWER_MAGNIFICATION_DEFAULT = 0,
		PRN_VIEWER_MAGNIFICATION_FITPAGE = 1,
		PRN_VIEWER_MAGNIFICATION_FITWIDTH = 2,
		PRN_VIEWER_MAGNIFICATION_FITVISIBLE = 3,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("8AE81599-1EA6-4445-85D9-777A4D24729A")]
	public enum prnViewerPageLayout
	{
		/// <summary>
		/// Zero leaves the choice to the viewer's own default.
		/// </summary>
		PRN_VIEWER_PAGE_LAYOUT_DEFAULT = 0,
		PRN_VIEWER_PAGE_LAYOUT_SINGLE = 1,
		PRN_VIEWER_PAGE_LAYOUT_CONTINUOUS = 2,
		PRN_VIEWER_PAGE_LAYOUT_FACING = 3,
		PRN_VIEWER_PAGE_LAYOUT_CONTINUOUS_FACING = 4,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("9240766D-3B8F-4E54-8CB7-F42099D5A818")]
	public enum prnViewerPanel
	{
		/// <summary>
		/// Zero means no panel is opened, which differs from the DEFAULT-at-zero pattern of the
		/// other viewer enums.
		/// </summary>
		PRN_VIEWER_PANEL_NONE = 0,
		PRN_VIEWER_PANEL_BOOKMARK = 1,
		PRN_VIEWER_PANEL_PAGES = 2,
		PRN_VIEWER_PANEL_LAYERS = 3,
		PRN_VIEWER_PANEL_ATTACHMENTS = 4,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("8A4B4EB4-9171-4615-86EB-3BE1DCACFA1A")]
	public enum prnViewerPrintScaling
	{
		/// <summary>
		/// Zero leaves the choice to the viewer's own default.
		/// </summary>
		PRN_VIEWER_PRINT_SCALING_DEFAULT = 0,
		PRN_VIEWER_PRINT_SCALING_NONE = 1,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("FAA68577-BEE9-4CE2-BBFC-A0670E9BADED")]
	public enum prnVisPaperSize
	{
		/// <summary>
		/// These are indexes, not paper dimensions. Zero, and therefore an unset field, selects
		/// Letter.
		/// </summary>
		PRN_VIS_PAPER_LETTER = 0,
		PRN_VIS_PAPER_LEGAL = 1,
		PRN_VIS_PAPER_A3 = 2,
		PRN_VIS_PAPER_A4 = 3,
		PRN_VIS_PAPER_A5 = 4,
		PRN_VIS_PAPER_B4 = 5,
		PRN_VIS_PAPER_B5 = 6,
		PRN_VIS_PAPER_FOLIO = 7,
		PRN_VIS_PAPER_NOTE = 8,
		PRN_VIS_PAPER_C = 9,
		PRN_VIS_PAPER_D = 10,
		PRN_VIS_PAPER_E = 11,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("36AF00DA-8A2D-4D25-AB4D-35F4DA63186D")]
	public enum prnWmarkAlignment
	{
		/// <summary>
		/// Alignment positions text within the watermark. Placement on the page uses
		/// prnWmarkHPosition.
		/// </summary>
		PRN_WMARK_ALIGN_LEFT = 0,
		PRN_WMARK_ALIGN_CENTER = 1,
		PRN_WMARK_ALIGN_RIGHT = 2,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("BE35DAA5-6C6D-41E7-83F1-70AD33850C2D")]
	public enum prnWmarkHPosition
	{
		PRN_WMARK_HPOS_LEFT = 0,
		PRN_WMARK_HPOS_CENTER = 1,
		PRN_WMARK_HPOS_RIGHT = 2,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("A4E6B7ED-011A-4ABD-95CF-D0E8340F31E3")]
	public enum prnWmarkVPosition
	{
		PRN_WMARK_VPOS_TOP = 0,
		PRN_WMARK_VPOS_CENTER = 1,
		PRN_WMARK_VPOS_BOTTOM = 2,
	}

	/// <remarks>Coded for use with easyPDF Printer v6.2.0.0</remarks>
	[System.Runtime.InteropServices.GuidAttribute("6483759D-BF6C-4DCB-A02C-0572740BEA90")]
	public enum prnWmarkZOrder
	{
		/// <summary>
		/// Zero places the watermark above the page content.
		/// </summary>
		PRN_WMARK_ZORDER_TOP = 0,
		PRN_WMARK_ZORDER_BOTTOM = 1,
	}

}
