/*
 * Looks up a stored serial number for either of two product ids by reading the SerialNumber value
 * under a product-specific key in the local machine registry. Any other id gets an empty string.
 */
using System.Security.Cryptography;
using System.Runtime.InteropServices;	// For installed control
using Microsoft.Win32;

namespace WatchShared {
    // For validation
    public class Validation {
        // Product ids stored in binary file BPRG, not accessible so hard-coded them here
        public const int PRODUCT_ID_WATCH_DESKTOP  = 36;
        public const int PRODUCT_ID_WATCH_SERVICE  = 37;

        [DllImport("runbprgcomm.dll")]
        public static extern int BPRGCOMM(int productID);

        public static string ReadSerialNumber(int productID) 
        {
            try
            {
                string remotePathname;

                if (productID == PRODUCT_ID_WATCH_DESKTOP)
                    remotePathname = @"SOFTWARE\TORMENEX Technologies\easyPDF Batch\6";
                else if (productID == PRODUCT_ID_WATCH_SERVICE)
                    remotePathname = @"SOFTWARE\TORMENEX Technologies\easyPDF Server\6";
                else
                    return "";

                RegistryKey reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(remotePathname);

                // A missing key makes OpenSubKey return null, and the resulting exception lands in
                // the catch, as does a non-string value failing the cast. A missing value comes
                // back as null.
                return (string)reg.GetValue("SerialNumber");
            }
            catch 
            {
                return "";
            }
        }
    }
}
