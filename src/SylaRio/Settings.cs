/*
 * Loads user settings from the registry into public fields by reflection. Each public bool, int or
 * string field takes the registry value of the same name, and each subkey of Folders becomes one
 * FolderItem. The constructor fixes which of two product keys is read, and ReadFromRegistry picks
 * the hive. GetMasterLogFilename gives a fixed log path next to the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace SylaRio
{
    /// <summary>
    /// One watch folder set of the service, read from a subkey of Folders.
    /// </summary>
    public class FolderItem
    {
        /// <summary>
        /// Each of these stays empty when its value is missing from the folder's subkey.
        /// </summary>
        public string WatchFolder = "";
        public string OutputFolder = "";
        public string ArchiveFolder = "";
        public string ErrorFolder = "";
        public string LogFile = "";
    }

    /// <summary>
    /// The user's settings, read from the product's registry key. Each value is named as its field.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// The int fields below hold plain numbers, not these enum types, so any DWORD is stored as
        /// read, even one outside an enum's range.
        /// </summary>
        public enum OrientationPaper { Portrait, Landscape }
        public enum ImageCompression { Flate, JPEG, JPEG2000 }
        public enum PermissionPrinting { NotAllowed, LowResolution, HighResolution }
        public enum PermissionExtraction { NotAllowed, Reading, ReadingAndModifying }
        public enum PermissionModification { Readable, Fillable, Annotatable, Modifiable, Assemblable }
        public enum PdfAConformance { None, PdfA1b }
        public enum PdfXConformance { None, PdfX1a, PdfX3 }
        public enum CMYKSet
        {
            CoatedFOGRA27, CoatedFOGRA39, JapColor2001Coated, JapColor2001Uncoated, JapColor2002Newspaper, JapanWebCoated,
            UncoatedFOGRA29, USSheetfedCoated, USSheetfedUncoated, USWebCoatedSWOP, USWebUncoated, WebCoatedFOGRA28
        }

        /// <summary>
        /// Field names are the registry value names, matched without regard to case as the registry
        /// does, so renaming a public field stops its value from being read.
        /// </summary>
        public string watchFolder = "";
        public string outputFolder = "";
        public string archiveFolder = "";
        public string errorFolder = "";
        public int fileConversionTimeout;
        public int pageConversionTimeout;
        public string paperSize = "";
        public int paperOrientation;
        public string metadataTitle = "";
        public string metadataAuthor = "";
        public string metadataSubject = "";
        public string metadataKeywords = "";
        public int imageCompression;
        public int imageQuality;
        public bool hasOpenPassword;
        public bool hasOwnerPassword;
        public string openPassword = "";
        public string ownerPassword = "";
        public int permissionPrinting;
        public int permissionExtraction;
        public int permissionModification;
        public int standardPdfA;
        public int standardPdfX;
        public bool useCMYK;
        public int selectedCMYK;
        /// <summary>
        /// The reflection loop skips this field, because it sets only bool, int and string fields.
        /// Items are appended, so a second ReadFromRegistry lists each folder twice.
        /// </summary>
        public List<FolderItem> folders = new List<FolderItem>();

        /// <summary>
        /// This field is private, so GetFields() leaves it out and no registry value can overwrite
        /// it.
        /// </summary>
        private string registryKey;

        public Settings(bool server)
        {
            registryKey = server ? @"SOFTWARE\TORMENEX Technologies\easyPDF Server\6" : @"SOFTWARE\TORMENEX Technologies\easyPDF Batch\6";
        }

        /// <summary>
        /// Reads every value that is present; an absent value leaves its field as it is.
        /// </summary>
        public void ReadFromRegistry(bool currentUser)
        {
            // A missing key gives null and leaves every field as it was.
            using (RegistryKey key = (currentUser ? Registry.CurrentUser : Registry.LocalMachine).OpenSubKey(registryKey))
            {
                if (key == null)
                    return;

                foreach (FieldInfo field in GetType().GetFields())
                {
                    // A DWORD comes back as an int and REG_SZ as a string: DWORD 5 becomes "5" for
                    // a string field, but text such as "abc" for an int field throws, and the
                    // fields set so far keep their new values.
                    object value = key.GetValue(field.Name);
                    if (value == null)
                        continue;

                    // Ints and bools are DWORDs; a non-zero DWORD is true.
                    if (field.FieldType == typeof(bool))
                        field.SetValue(this, Convert.ToInt32(value) != 0);
                    else if (field.FieldType == typeof(int) || field.FieldType == typeof(string))
                        field.SetValue(this, Convert.ChangeType(value, field.FieldType));
                }

                using (RegistryKey foldersKey = key.OpenSubKey("Folders"))
                {
                    if (foldersKey == null)
                        return;

                    foreach (string name in foldersKey.GetSubKeyNames())
                    {
                        using (RegistryKey folderKey = foldersKey.OpenSubKey(name))
                        {
                            FolderItem item = new FolderItem();
                            // A DWORD here fails the string cast; a missing value gives "".
                            item.WatchFolder = (string)folderKey.GetValue("WatchFolder", "");
                            item.OutputFolder = (string)folderKey.GetValue("OutputFolder", "");
                            item.ArchiveFolder = (string)folderKey.GetValue("ArchiveFolder", "");
                            item.ErrorFolder = (string)folderKey.GetValue("ErrorFolder", "");
                            item.LogFile = (string)folderKey.GetValue("LogFile", "");
                            folders.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Master.log beside the program that holds this class.
        /// </summary>
        public static string GetMasterLogFilename()
        {
            // The folder is that of the assembly defining Settings, which need not be the running
            // executable's folder.
            return Path.Combine(Path.GetDirectoryName(typeof(Settings).Assembly.Location), "Master.log");
        }
    }
}
