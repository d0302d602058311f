using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using RenbeZa.norviRia;

namespace Examples
{
    /// <summary>
    /// Writes 002's seven-line connection file the way zClassDbsSQL's Decrypt reads it: each line
    /// AES-CBC with the key derived from zClassDbsSecValues, base64.
    /// </summary>
    public static class ConnectionFile
    {
        public static void Write(string path, params string[] lines)
        {
            var key = new PasswordDeriveBytes(zClassDbsSecValues.passPhrase, Encoding.ASCII.GetBytes(zClassDbsSecValues.saltValue),
                zClassDbsSecValues.hashAlgorithm, zClassDbsSecValues.passwordIterations).GetBytes(zClassDbsSecValues.keySize / 8);
            using var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            var iv = Encoding.ASCII.GetBytes(zClassDbsSecValues.initVector);
            var text = new StringBuilder();
            foreach (var line in lines)
            {
                var plain = Encoding.UTF8.GetBytes(line);
                text.AppendLine(Convert.ToBase64String(aes.CreateEncryptor(key, iv).TransformFinalBlock(plain, 0, plain.Length)));
            }
            File.WriteAllText(path, text.ToString());
        }
    }
}
