using System;
using System.IO;

//Esta en la referencia
using System.Data.Odbc;

namespace RenbeZa.norviRia
{
    public static class zClassDbsSecValues
    {
        /// <summary>
        /// Resolved once when the class is first used, so each Windows user gets a separate file
        /// under their own application data folder.
        /// </summary>
        public static String FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"melnobexDatBases.sec");
        public static String passPhrase = "PASS_PHRASE_PLACEHOLDER"; // Can be any string
        public static String saltValue = "SALT_PLACEHOLDER"; // Can be any string
        public static String hashAlgorithm = "SHA1"; // can be "MD5"
        public static int passwordIterations = 2; // can be any number
        public static String initVector = "IV_PLACEHOLDER16"; // must be 16 bytes
        /// <summary>
        /// Counted in bits: 256 bits is a 32-byte key.
        /// </summary>
        public static int keySize = 256; // can be 192 or 128
    }
}
