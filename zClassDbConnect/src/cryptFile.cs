/*
 * Encrypts text to a file and decrypts it back with a caller-supplied Rijndael key and IV, and
 * converts strings to bytes or from hex pairs, presumably to build those keys. It also packs a
 * DataSet's XML schema and data into one XML string of two single-row tables, and
 * fktGetXmlDataSet(string) unpacks that string back into a DataSet. Encryption failures are logged
 * and rethrown, decryption failures are logged and return null, and the XML helpers mostly swallow
 * errors and return empty results.
 */
using System;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Security;
using System.Data;

namespace zClassDbConnect
{
    class cryptFile
    {
        /// <summary>
        /// Writes Data plus a line break as ciphertext, using the cipher's default CBC mode and
        /// PKCS7 padding; decrypt with DecryptTextFromFile and the same key and IV.
        /// </summary>
        static internal void EncryptTextToFile(string Data, string FileName, byte[] key, byte[] initVector)
        {
            try
            {
                // Create or open the specified file.
                if (!Directory.Exists(Path.GetDirectoryName(FileName))) Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                // Any existing file is removed first, so the result holds only this run's
                // ciphertext.
                if (File.Exists(FileName)) File.Delete(FileName);

               byte[] xKey = key;
                byte[] xInitVector = initVector;

                FileStream fStreamWriter = File.Open(FileName, FileMode.Create);


                // Create a Rijndael object
                // with the specified key and IV.
                Rijndael rijndael1 = Rijndael.Create();

                // Assigning IV and Key checks their lengths: the key must be 16, 24 or 32 bytes
                // and the IV 16 bytes, otherwise a CryptographicException goes to the outer
                // handler.
                rijndael1.IV = xInitVector;
                rijndael1.Key = xKey;

                CryptoStream encryptor = new CryptoStream(fStreamWriter, rijndael1.CreateEncryptor(xKey, xInitVector), CryptoStreamMode.Write);

                // Create a CryptoStream using the FileStream 
                // and the passed key and initialization vector (IV).
                StreamWriter swEncrypt = new StreamWriter(encryptor);

                try
                {
                    // A write error here is only logged, and the method then returns normally with
                    // a possibly incomplete file.
                    swEncrypt.WriteLine(Data);
                }

                catch (Exception e)
                {
                    Console.WriteLine("An error occurred: {0}", e.Message);
                }

                finally 
                {
                    // The order matters: closing the writer flushes into the CryptoStream, and
                    // closing the CryptoStream writes the final padded block before the file is
                    // closed; closing the file first would lose that block.
                    swEncrypt.Close();
                    encryptor.Close();
                    fStreamWriter.Close();
                }

            }
            catch (CryptographicException e)
            {

                Console.WriteLine("A Cryptographic error occurred: {0}", e.Message);
                throw;
            }
            catch (UnauthorizedAccessException e)
            {

                Console.WriteLine("A file error occurred: {0}", e.Message);
                throw;
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: {0}", e.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns the decrypted text with every line ending normalised to "\r\n", including after
        /// the last line, so text written by EncryptTextToFile comes back with one trailing line
        /// break.
        /// </summary>
        static internal string DecryptTextFromFile(string FileName, byte[] key, byte[] initVector)
        {
            try
            {
                byte[] xKey = key;
                byte[] xInitVector = initVector;

                // Create the file stream to read from the file. 
                FileStream fStreamReader = File.Open(FileName, FileMode.Open);


                // Create a Rijndael object
                // with the specified key and IV.
                Rijndael rijndael1 = Rijndael.Create();

                rijndael1.IV = xInitVector;
                rijndael1.Key = xKey;

                // A wrong key or IV usually surfaces as a padding CryptographicException while
                // reading the last block.
                CryptoStream encryptor = new CryptoStream(fStreamReader, rijndael1.CreateDecryptor(xKey, xInitVector), CryptoStreamMode.Read);



                // Create a CryptoStream using the FileStream 
                // and the passed key and initialization vector (IV).
                StreamReader srDecrypt= new StreamReader(encryptor);

                // Starts as null, so an empty file yields null rather than an empty string.
                string _line = null;

                try
                {
                    while (!srDecrypt.EndOfStream)
                    {
                    _line = _line + srDecrypt.ReadLine() +"\r\n" ;
                    }
                }

                catch (Exception e)
                {
                    // A read or padding error caught here is only logged, and whatever lines were
                    // already decrypted are still returned.
                    Console.WriteLine("An error occurred: {0}", e.Message);
                }

                finally
                {
                    srDecrypt.Close();
                    encryptor.Close();
                    fStreamReader.Close();
                }
                return _line;
            }
            catch (CryptographicException e)
            {

                Console.WriteLine("A Cryptographic error occurred: {0}", e.Message);
                return null;
            }
            catch (UnauthorizedAccessException e)
            {

                Console.WriteLine("A file error occurred: {0}", e.Message);
                return null;
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: {0}", e.Message);
                // As in the two cases above, null is returned.
                return null;
            }

        }

        /// <summary>
        /// Copies the string's UTF-16 code units in the machine's byte order, two bytes per char;
        /// "ab" gives four bytes, 0x61 0x00 0x62 0x00 on a little-endian machine.
        /// </summary>
        static public byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        static public string HexToChar(string key)
        {
            int numVal;
            string charVal = "";
            string myKey;
            char ch;

            // Each pair of hex digits becomes one char: "4142" gives "AB". An odd length makes the
            // last Substring throw ArgumentOutOfRangeException.
            for (int i = 0; i < key.Length; i += 2)
            {
                myKey = key.Substring(i, 2);
                numVal = Convert.ToInt32(myKey, 16);
                ch = Convert.ToChar(numVal);
                charVal += ch.ToString();

            }

            return charVal;
        }


        /// <summary>
        /// Returns the DataSet's data as XML without an inline schema, or "" if writing fails.
        /// </summary>
        static private string fktGetXmlString(DataSet XmlDs)
        {
            string strXml = "";
            try
            {
                System.IO.StringWriter strWriter = new System.IO.StringWriter();
                XmlDs.WriteXml(strWriter);
                strXml = strWriter.ToString();
            }
            catch (Exception e)
            {
                string strE = e.Message;
            }
            return strXml;
        }
        static private string fktGetXmlSchemaString(DataSet XmlDs)
        {
            string strXml = "";

            System.IO.StringWriter strWriter = new System.IO.StringWriter();
            XmlDs.WriteXmlSchema(strWriter);
            strXml = strWriter.ToString();


            return strXml;
        }

        /// <summary>
        /// Wraps schema and data as text values in tables "XMLSchema" and "XML", each with one
        /// "Text" column and one row, so both travel in a single XML string that
        /// fktGetXmlDataSet(string) can split again.
        /// </summary>
        static public string fktGetXmlDsString(DataSet errorUpdateTrans)
        {


            string xmlOut = "";
            string strXmlSchema = fktGetXmlSchemaString(errorUpdateTrans);
            string strXml = fktGetXmlString(errorUpdateTrans);

            DataSet dsXml = new DataSet();

            DataTable xTbl = new DataTable("XMLSchema");
            xTbl.Columns.Add("Text");
            DataRow xRow = xTbl.NewRow();
            xRow["Text"] = strXmlSchema;
            xTbl.Rows.Add(xRow);
            dsXml.Tables.Add(xTbl);
            DataTable xTbl2 = new DataTable("XML");
            xTbl2.Columns.Add("Text");
            xRow = xTbl2.NewRow();
            xRow["Text"] = strXml;
            xTbl2.Rows.Add(xRow);
            dsXml.Tables.Add(xTbl2);


            xmlOut = fktGetXmlString(dsXml);


            return xmlOut;
        }

        static private DataSet fktGetXmlDataSet(string XmlText, string XmlSchemaText)
        {
            DataSet XmlDs = new DataSet();


            // The schema is loaded before the data so that tables and column types come from it;
            // with no schema ReadXml infers them, and every column becomes a string.
            if (XmlSchemaText != null && XmlSchemaText != "")
            {
                try
                {
                    System.IO.StringReader strReaderXmlSchema = new System.IO.StringReader(XmlSchemaText);
                    XmlDs.ReadXmlSchema(strReaderXmlSchema);
                }
                catch (Exception e)
                {
                    string strE = e.Message;
                }

            }
            // Lade XML-Daten
            try
            {
                System.IO.StringReader strReader = new System.IO.StringReader(XmlText);
                XmlDs.ReadXml(strReader);
            }
            catch (Exception e)
            {
                string strE = e.Message;
            }

            return XmlDs;
        }

        /// <summary>
        /// Reads the wrapper without a schema, takes the first cell of each wrapper table, then
        /// rebuilds the original DataSet; if either table or row is missing, an empty DataSet is
        /// returned.
        /// </summary>
        static public DataSet fktGetXmlDataSet(string xmlText)
        {
            DataSet XmlDs = new DataSet();

            DataSet dsXmlBoth = fktGetXmlDataSet(xmlText, "");
            if (dsXmlBoth.Tables.Contains("XMLSchema") && dsXmlBoth.Tables.Contains("XML"))
            {
                if (dsXmlBoth.Tables["XMLSchema"].Rows.Count > 0 && dsXmlBoth.Tables["XML"].Rows.Count > 0)
                {
                    // A missing cell falls back to "", and an empty schema string makes the
                    // private overload skip loading a schema.
                    string strXmlSchema = dsXmlBoth.Tables["XMLSchema"].Rows[0][0] != null ? dsXmlBoth.Tables["XMLSchema"].Rows[0][0].ToString() : "";
                    string strXml = dsXmlBoth.Tables["XML"].Rows[0][0] != null ? dsXmlBoth.Tables["XML"].Rows[0][0].ToString() : "";


                    // Lade Schema und XML-Daten
                    XmlDs = fktGetXmlDataSet(strXml, strXmlSchema);

                }
            }
            return XmlDs;
        }






    }
}
