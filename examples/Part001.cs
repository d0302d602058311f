using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using AsyncHandler;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Examples
{
    /// <summary>
    /// AsyncHandler: starts an AsyncServer on 127.0.0.1 and the given port, uploads the given file
    /// with AsyncClient the way 003's Globals.SendToServerClass does, and prints the IDs the client saw
    /// and the archive path. Arguments: &lt;port&gt; &lt;file&gt; [archive folder].
    /// </summary>
    public static class Part001
    {
        /// <summary>The name AsyncClient checks (AuthenticateAsClient) and the certificate is made for.</summary>
        public const string CertName = "fileserver-01.corp.example";

        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: 001 <port> <file> [archive folder]");
                return 2;
            }
            string archiv = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ARCHIV");
            Upload upload = Hochladen(int.Parse(args[0]), args[1], archiv, false);
            Console.WriteLine("IDs: " + string.Join(" ", upload.IDs));
            Console.WriteLine("Archivpfad: " + upload.resultClass.ArchivPfad);
            return upload.resultClass.ArchivPfad == null ? 1 : 0;
        }

        /// <summary>
        /// Makes a self-signed certificate for CertName, trusted for this run only (the user's My and Root
        /// stores, removed afterwards), starts the server with it and uploads the file.
        /// </summary>
        public static Upload Hochladen(int port, string file, string archiv, bool falscheMD5)
        {
            Directory.CreateDirectory(archiv);
            X509Certificate2 cert;
            using (RSA rsa = RSA.Create(2048))
            {
                var req = new CertificateRequest("CN=" + CertName, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var san = new SubjectAlternativeNameBuilder();
                san.AddDnsName(CertName);
                req.CertificateExtensions.Add(san.Build());
                cert = req.CreateSelfSigned(DateTimeOffset.Now.AddMinutes(-5), DateTimeOffset.Now.AddDays(1));
            }
            X509Certificate2 root = X509CertificateLoader.LoadCertificate(cert.RawData);
            Store(StoreName.My, s => s.Add(cert));
            Store(StoreName.Root, s => s.Add(root));
            // The server takes its certificate from the user's store only in debug mode with a CertName
            // other than its default (config.json beside the program).
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "config.json",
                JsonConvert.SerializeObject(new AsyncServer.ConfigTCP { CertName = CertName }));
            AsyncServer server = new AsyncServer();
            server.OnFileReceived += (sender, net, cl) => Archivieren(server, net, cl, archiv);
            Upload upload = new Upload { pfad = file, falscheMD5 = falscheMD5 };
            try
            {
                if (server.InitServer("127.0.0.1", port, true))
                {
                    upload.Send("127.0.0.1", port);
                }
            }
            finally
            {
                server.CloseConnection();
                Store(StoreName.Root, s => s.Remove(root));
                Store(StoreName.My, s => s.Remove(cert));
            }
            return upload;
        }

        static void Store(StoreName name, Action<X509Store> action)
        {
            using (var store = new X509Store(name, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                action(store);
            }
        }

        /// <summary>
        /// The host program's part (OnFileReceived): the MD5 of the header against the received file in TEMP,
        /// then 3 (checked, archiving) and 4 with the archive path, or SendAgain.
        /// </summary>
        static void Archivieren(AsyncServer server, NetPackClass net, SslStream cl, string archiv)
        {
            string temp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP", net.Name);
            if (GetMD5(temp) != net.MD5Checksum)
            {
                server.SendAgain(net, cl);
                return;
            }
            server.SendInfo(net, cl, 3);
            net.DvDok_ID = Guid.NewGuid();
            net.ArchivPfad = Path.Combine(archiv, net.DvDok_ID + Path.GetExtension(net.Name));
            File.Move(temp, net.ArchivPfad);
            server.SendInfo(net, cl, 4);
        }

        /// <summary>The checksum as 003's Globals.zFktGetMD5 writes it.</summary>
        public static string GetMD5(string pfad)
        {
            using (FileStream file = File.OpenRead(pfad))
            {
                return BitConverter.ToString(MD5.Create().ComputeHash(file));
            }
        }

        /// <summary>
        /// 003's Globals.SendToServerClass without its loading screen and database: answers the server's
        /// packets (0 header, 1 file data in 10 KB chunks, 4 result) in 16 KB frames and keeps the IDs.
        /// </summary>
        public class Upload
        {
            public AsyncClient client = new AsyncClient();
            public NetPackClass resultClass = new NetPackClass();
            public List<int> IDs = new List<int>();
            public string pfad;
            /// <summary>The first header carries a wrong checksum (the server's SendAgain path).</summary>
            public bool falscheMD5;

            public bool Send(string ip, int port)
            {
                client.OnServerAnswer += Client_OnServerAnswer;
                return client.InitClient(ip, port);
            }

            private void Client_OnServerAnswer(object sender, NetPackClass e)
            {
                IDs.Add(e.NetPackID);
                if (e.NetPackID == 0)
                    SendHeader(e.ListIndex);

                if (e.NetPackID == 1)
                    SendFile(e.ListIndex);

                if (e.NetPackID == 4)
                {
                    resultClass = e;
                    client.CloseConnection();
                }
            }

            private void SendHeader(int index)
            {
                NetPackClass pc = new NetPackClass()
                {
                    ListIndex = index,
                    NetPackID = 0,
                    Name = Path.GetFileName(pfad),
                    Size = new FileInfo(pfad).Length,
                    MD5Checksum = falscheMD5 ? "00" : GetMD5(pfad)
                };
                falscheMD5 = false;
                Send(pc);
            }

            private void SendFile(int index)
            {
                NetPackClass pc = new NetPackClass() { ListIndex = index, NetPackID = 1, Name = Path.GetFileName(pfad) };
                using (FileStream fs = File.OpenRead(pfad))
                {
                    pc.Size = fs.Length;
                    byte[] bytebuffer = new byte[10240];
                    int read;
                    while ((read = fs.Read(bytebuffer, 0, bytebuffer.Length)) > 0)
                    {
                        pc.ByteObject = new JObject { { "bytes", bytebuffer.AsSpan(0, read).ToArray() } };
                        Send(pc);
                    }
                }
            }

            private void Send(NetPackClass pc)
            {
                byte[] buffer = NetPackClass.ObjectToByteArray(pc);
                byte[] shortenedArray = new byte[1024 * 16];
                Array.Copy(buffer, shortenedArray, buffer.Length);
                client.SetRawData(shortenedArray);
            }
        }
    }
}
