using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace AsyncHandler
{
    [Serializable]
    public class NetPackClass
    {
        /// <summary>
        /// Public fields are written to the JSON like the properties, so this value travels with
        /// every packet. It starts as an empty string, not null.
        /// </summary>
        public string DBConn = "";
        public int AufGw;
        /// <summary>
        /// Packet ID (0= Kommunikation, 1= Voraus-Daten, 2= Daten)
        /// </summary>
        public int NetPackID { get; set; }
        /// <summary>
        /// Dateiname
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Dateigröße
        /// </summary>
        public long Size { get; set; }
        /// <summary>
        /// Daten für die Archiv ID (DVDok, ArchivPfad, ListIndex, MD5Check)
        /// </summary>
        public Guid DvDok_ID { get; set; }
        /// <summary>
        /// Übergebenes Object (aufzurufen über byte[] oRes = (byte[])callResult.FirstOrDefault()["bytes"])
        /// </summary>
        public JObject ByteObject { get; set; }
        /// <summary>
        /// Anzahl versuche
        /// </summary>
        public int FailRec { get; set; }

        /// <summary>
        /// MD5 Checksumme
        /// </summary>
        public string MD5Checksum { get; set; }
        /// <summary>
        /// Listenindex
        /// </summary>
        public int ListIndex { get; set; }
        /// <summary>
        /// Volzeitarchivpfad in char (ÄÖÜ)
        /// </summary>
        public string ArchivPfad { get; set; }


        /// <summary>
        /// Serializes any object as UTF-8 JSON. The bytes only read back through ByteArrayToObject
        /// when obj has NetPackClass's member names.
        /// </summary>
        public static byte[] ObjectToByteArray(object obj)
        {
            string json = JsonConvert.SerializeObject(obj);

            return System.Text.Encoding.UTF8.GetBytes(json);
        }
        /// <summary>
        /// Must decode with UTF-8 to match ObjectToByteArray. A null array throws before any JSON
        /// parsing.
        /// </summary>
        public static NetPackClass ByteArrayToObject(byte[] arrBytes)
        {
            return JsonConvert.DeserializeObject<NetPackClass>(System.Text.Encoding.UTF8.GetString(arrBytes));
        }
    }
}
