/*
 * Defines the integer enumerations passed across interop for a printer batch component. They cover
 * result codes, document security permissions, signing key lengths, stamp and watermark placement,
 * viewer settings, paper sizes and user groups. Each enum carries a fixed Guid attribute so its
 * identity stays the same across interop. Apart from prnResult and one member of
 * prnSecModificationPerm, members are numbered from zero in declaration order, so reordering them
 * changes the numbers exchanged. No enum is marked with Flags, so each value is a single choice
 * and not a combination of bits.
 */
namespace TORMENEX.easyPDF6.Interop.EasyPDFPrinter.easyPDFBatch
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The result codes are consecutive negative integers, each one higher than the last, from
    /// PRN_R_UNKNOWN to PRN_R_UNSUPPORTED_ICC. None is zero, so a code must be matched exactly.
    /// Casting an unlisted int to this enum yields an unnamed value rather than failing.
    /// </summary>
    [Guid("C256764D-B11F-45C6-AAEF-E653E7B91675")]
    public enum prnResult
    {
        PRN_R_UNKNOWN = -2147155969,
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
        PRN_R_UNSUPPORTED_ICC = -2147155951
    }

    [Guid("33E506BE-E12F-433E-876D-17BF70A88F8B")]
    public enum prnRevisionMode
    {
        /// <summary>
        /// PRN_DEFAULT_REVISION is 0, so it is also what an unassigned prnRevisionMode field holds.
        /// </summary>
        PRN_DEFAULT_REVISION,
        PRN_INLINE_REVISION,
        PRN_BALLOON_REVISION
    }

    [Guid("135F6509-4D6E-48C4-8BB2-4993009E5F29")]
    public enum prnSecAnnotationPerm
    {
        PRN_SEC_ANNOT_PERM_FULL,
        PRN_SEC_ANNOT_PERM_NONE,
        PRN_SEC_ANNOT_PERM_FORM
    }

    [Guid("B05753D8-90B0-4CB1-9064-25B3598CC960")]
    public enum prnSecEncryption
    {
        /// <summary>
        /// Values are positions and not bit counts: PRN_SEC_ENCRYPT_40BITS is 0 and
        /// PRN_SEC_ENCRYPT_128BITS is 1.
        /// </summary>
        PRN_SEC_ENCRYPT_40BITS,
        PRN_SEC_ENCRYPT_128BITS
    }

    [Guid("01CCE43E-6961-437E-A682-E663800BE28A")]
    public enum prnSecExtractionPerm
    {
        PRN_SEC_EXTR_PERM_FULL,
        PRN_SEC_EXTR_PERM_NONE,
        PRN_SEC_EXTR_PERM_ACCESSIBILITY
    }

    [Guid("C3EC4B9D-1908-4E3C-9A47-C6CAEFD489EC")]
    public enum prnSecModificationPerm
    {
        PRN_SEC_MODIFY_PERM_FULL,
        PRN_SEC_MODIFY_PERM_NONE,
        PRN_SEC_MODIFY_PERM_ASSEMBLY,
        /// <summary>
        /// The explicit 3 equals the value this member would get implicitly after ASSEMBLY (2).
        /// Because the number is pinned, a member inserted after ASSEMBLY would also take 3 and
        /// collide with it rather than shift it.
        /// </summary>
        PRN_SEC_MODIFY_PERM_INSERT_DELETE = 3
    }

    [Guid("B12C48D7-20F1-46D5-8F28-F1158C85AF19")]
    public enum prnSecPrintingPerm
    {
        PRN_SEC_PRINT_PERM_FULL,
        PRN_SEC_PRINT_PERM_NONE,
        PRN_SEC_PRINT_PERM_LOWRES
    }

    [Guid("C9A1A361-4574-4FF0-B8CE-5F99F85EDA52")]
    public enum prnSigKeyLength
    {
        /// <summary>
        /// Converting to int does not give the key length: PRN_SIG_KEYLEN_1024 is 0 and
        /// PRN_SIG_KEYLEN_2048 is 1.
        /// </summary>
        PRN_SIG_KEYLEN_1024,
        PRN_SIG_KEYLEN_2048
    }

    [Guid("216DD1FA-92EA-4D5D-848C-DE4105B7DD45")]
    public enum prnStampHPosition
    {
        PRN_STAMP_HPOS_LEFT,
        PRN_STAMP_HPOS_CENTER,
        PRN_STAMP_HPOS_RIGHT
    }

    [Guid("64EAE259-D454-4BF2-A1CC-E2577ACD9E06")]
    public enum prnStampVPosition
    {
        PRN_STAMP_VPOS_TOP,
        PRN_STAMP_VPOS_CENTER,
        PRN_STAMP_VPOS_BOTTOM
    }

    [Guid("CFBBF4E4-EB6F-4D1C-8800-89321537EF2B")]
    public enum prnStampZOrder
    {
        PRN_STAMP_ZORDER_TOP,
        PRN_STAMP_ZORDER_BOTTOM
    }

    [Guid("91ADAD6A-DFDE-4255-8D9E-ADE2627C6A4C")]
    public enum prnUserGroup
    {
        /// <summary>
        /// PRN_GROUP_UNKNOWN is 0, so it is also the value of any unset prnUserGroup.
        /// </summary>
        PRN_GROUP_UNKNOWN,
        PRN_GROUP_GUESTS,
        PRN_GROUP_USERS,
        PRN_GROUP_POWER_USERS,
        PRN_GROUP_ADMINISTRATORS
    }

    [Guid("E3DC710D-8C99-4156-9AC9-920149DA9C52")]
    public enum prnViewerMagnification
    {
        PRN_VIEWER_MAGNIFICATION_DEFAULT,
        PRN_VIEWER_MAGNIFICATION_FITPAGE,
        PRN_VIEWER_MAGNIFICATION_FITWIDTH,
        PRN_VIEWER_MAGNIFICATION_FITVISIBLE
    }

    [Guid("2CDE73E6-321E-49C0-B50A-DE343BDD677A")]
    public enum prnViewerPageLayout
    {
        PRN_VIEWER_PAGE_LAYOUT_DEFAULT,
        PRN_VIEWER_PAGE_LAYOUT_SINGLE,
        PRN_VIEWER_PAGE_LAYOUT_CONTINUOUS,
        PRN_VIEWER_PAGE_LAYOUT_FACING,
        PRN_VIEWER_PAGE_LAYOUT_CONTINUOUS_FACING
    }

    [Guid("BB991119-06A7-4AAE-96DE-FFC502962342")]
    public enum prnViewerPanel
    {
        PRN_VIEWER_PANEL_NONE,
        PRN_VIEWER_PANEL_BOOKMARK,
        PRN_VIEWER_PANEL_PAGES,
        PRN_VIEWER_PANEL_LAYERS,
        PRN_VIEWER_PANEL_ATTACHMENTS
    }

    [Guid("E314F4E1-299B-4BC7-98D0-7C1396D39935")]
    public enum prnViewerPrintScaling
    {
        PRN_VIEWER_PRINT_SCALING_DEFAULT,
        PRN_VIEWER_PRINT_SCALING_NONE
    }

    [Guid("782D1702-99A7-4419-B789-9193470F7B67")]
    public enum prnVisPaperSize
    {
        /// <summary>
        /// The twelve sizes run from 0 for LETTER to 11 for E, so each number depends on the
        /// member's position in this list.
        /// </summary>
        PRN_VIS_PAPER_LETTER,
        PRN_VIS_PAPER_LEGAL,
        PRN_VIS_PAPER_A3,
        PRN_VIS_PAPER_A4,
        PRN_VIS_PAPER_A5,
        PRN_VIS_PAPER_B4,
        PRN_VIS_PAPER_B5,
        PRN_VIS_PAPER_FOLIO,
        PRN_VIS_PAPER_NOTE,
        PRN_VIS_PAPER_C,
        PRN_VIS_PAPER_D,
        PRN_VIS_PAPER_E
    }

    [Guid("044E5522-5E26-41B9-ABD8-08FE03341D4A")]
    public enum prnWmarkAlignment
    {
        PRN_WMARK_ALIGN_LEFT,
        PRN_WMARK_ALIGN_CENTER,
        PRN_WMARK_ALIGN_RIGHT
    }

    [Guid("72D8253C-592E-464C-B36D-0F712CEEEB74")]
    public enum prnWmarkHPosition
    {
        PRN_WMARK_HPOS_LEFT,
        PRN_WMARK_HPOS_CENTER,
        PRN_WMARK_HPOS_RIGHT
    }

    [Guid("89B698CD-31BE-45BB-8B7C-23F820D8EDD4")]
    public enum prnWmarkVPosition
    {
        PRN_WMARK_VPOS_TOP,
        PRN_WMARK_VPOS_CENTER,
        PRN_WMARK_VPOS_BOTTOM
    }

    [Guid("3D33E718-A74A-4EAE-844D-BB0465BF912F")]
    public enum prnWmarkZOrder
    {
        /// <summary>
        /// PRN_WMARK_ZORDER_TOP is 0 and is the default, the same as PRN_STAMP_ZORDER_TOP in
        /// prnStampZOrder.
        /// </summary>
        PRN_WMARK_ZORDER_TOP,
        PRN_WMARK_ZORDER_BOTTOM
    }
}
