/*
 * Accepts TLS connections from clients and receives files from them, which it writes into a TEMP
 * folder. InitServer loads config.json, checks that the server certificate can be found, and
 * starts a polling thread. For each pending connection, that thread starts a separate thread
 * running ListenerAccepts. ListenerAccepts authenticates the stream, registers it in AllClients,
 * sends a greeting pack, and then passes each 16384-byte frame to SSLReceive until that method
 * returns false. SSLReceive handles a file announcement (NetPackID 0) followed by data frames
 * (NetPackID 1), and it ends the session on NetPackID 99. All replies are padded to the 1024-byte
 * frames the client reads, and every change to AllClients is reported through OnClientsChanged.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace AsyncHandler
{
    public class AsyncServer
    {
        /// <summary>
        /// Set by InitServer, and it affects which store GetServerCert searches.
        /// </summary>
        bool debug = false;


        /// <summary>
        /// Keeps the polling thread running until CloseConnection clears it.
        /// </summary>
        public bool Listen;
        TcpListener listener;
        /// <summary>
        /// Loaded by InitServer. GetServerCert reads CertName from it, so InitServer must run
        /// first.
        /// </summary>
        public ConfigTCP configTCP;

        public delegate void OnClientChanged(object sender, int e);
        public event OnClientChanged OnClientsChanged;

        public delegate void OnFileRec(object sender, NetPackClass pack, SslStream cl);
        public event OnFileRec OnFileReceived;
        string SSQLCertName = "fileserver-01";
        /// <summary>
        /// Holds the streams that completed the handshake. Each addition and removal raises
        /// OnClientsChanged with the new count.
        /// </summary>
        List<SslStream> AllClients = new List<SslStream>();
        /// <summary>
        /// Searches the current user store only when debug is on and the configured CertName
        /// differs from the default name; otherwise it searches the local machine store. Search[0]
        /// throws when no valid certificate matches the name.
        /// </summary>
        private X509Certificate2 GetServerCert()
        {
            var store = new X509Store(StoreName.My, debug && configTCP.CertName != SSQLCertName ? StoreLocation.CurrentUser : StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            var Search = store.Certificates.Find(
                                   X509FindType.FindBySubjectName,
                                   configTCP.CertName,
                                   validOnly: true);
            store.Close();
            return Search[0];

        }

        public bool InitServer(string ip, int port, bool deb)
        {
            debug = deb;
            // On the first run, a config.json holding the default ConfigTCP is written next to the
            // executable.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config.json"))
            {
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "config.json", JsonConvert.SerializeObject(new ConfigTCP()));
            }
            configTCP = JsonConvert.DeserializeObject<ConfigTCP>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "config.json"));
            try
            {
                // Looking up the certificate first means a missing certificate makes InitServer
                // log the error and return false, before anything starts listening.
                var cert = GetServerCert();
                Console.WriteLine("Zertifikat in Nutzung: " + cert.SubjectName.Name);
                Listen = true;
                IPAddress serverip = IPAddress.Parse(ip);
                // When InitServer is called again, the previous listener is stopped before a new
                // one is bound.
                if (listener != null)
                {
                    listener.Stop();
                    listener.Server.Dispose();
                }
                listener = new TcpListener(serverip, port);
                listener.Server.ReceiveBufferSize = 999999999;
                listener.Start();
                // Checks Pending every 10 ms and gives each pending connection its own thread, so
                // one slow handshake or transfer does not hold up the others.
                var ser = new Thread(() =>
                {
                    while (Listen)
                    {
                        Thread.Sleep(10);
                        if (Listen && listener.Pending())
                        {
                            Thread lis = new Thread(() =>
                            {
                                ListenerAccepts(listener.AcceptTcpClient());
                            });
                            lis.Start();
                        }
                    }
                });
                ser.Start();
            }
            catch (Exception e)
            {
                WriteLog(e.Message);
                WriteLog(e.StackTrace.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Appends one line to log.txt in the application folder. All error reporting in this class
        /// goes through this method.
        /// </summary>
        public void WriteLog(string nt)
        {
            File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "/log.txt", nt + Environment.NewLine);
        }
        /// <summary>
        /// Stops accepting new connections, and the polling thread exits at its next check of
        /// Listen. Client streams that are already open are not closed here.
        /// </summary>
        public void CloseConnection()
        {
            if (Listen)
            {
                Listen = false;
                listener.Stop();
                listener.Server.Dispose();
            }
        }
        /// <summary>
        /// Runs on its own thread for each accepted connection and returns only when SSLReceive
        /// returns false or an exception ends the session.
        /// </summary>
        void ListenerAccepts(TcpClient cl)
        {
            var cert = GetServerCert();
            SslStream sslStream = new SslStream(cl.GetStream(), false);
            try
            {
                if (cl != null)
                {
                    if (!AllClients.Contains(sslStream))
                    {
                        // SslProtocols.None lets the operating system choose the protocol. No
                        // client certificate is requested and revocation is not checked.
                        sslStream.AuthenticateAsServer(cert, clientCertificateRequired: false, enabledSslProtocols: System.Security.Authentication.SslProtocols.None, checkCertificateRevocation: false);

                        // The stream is registered only after the handshake has succeeded.
                        AllClients.Add(sslStream);
                        OnClientsChanged?.Invoke(this, AllClients.Count);

                        // After the handshake, the first frame the client receives is a pack with
                        // NetPackID 0 and ListIndex 0.
                        NetPackClass pack = new NetPackClass();
                        pack.NetPackID = 0;
                        pack.ListIndex = 0;
                        SendClientSSL(sslStream, pack);

                        // Frames from clients are 16384 bytes long, while replies to clients are
                        // 1024 bytes.
                        var MessageLength = 16384;

                        byte[] buffer = new byte[MessageLength];

                        var continue_loop = true;
                        while (continue_loop)
                        {
                            buffer = new byte[MessageLength];
                            var read = 0;
                            while (read < MessageLength)
                            {
                                var count = sslStream.Read(buffer, read, MessageLength - read);
                                if (count == 0)
                                {
                                    throw new IOException("Verbindung vom Client geschlossen!");
                                }
                                read += count;
                            }
                            if (read >= MessageLength)
                            {
                                // A false result from SSLReceive ends the loop, for example after
                                // a close pack (99) or after any failure.
                                continue_loop = SSLReceive(sslStream, buffer, read);
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine("Client kam erneut, alte Verbindung blieb offen!");
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a failed handshake, removes the stream if it was
                // registered, and the cause is logged.
                if (AllClients.Contains(sslStream))
                {
                    AllClients.Remove(sslStream);
                    OnClientsChanged?.Invoke(this, AllClients.Count);
                }

                WriteLog(e.StackTrace.ToString());
                WriteLog(e.Message);
            }
        }


        /// <summary>
        /// Handles one frame from a client and returns whether the session should continue. An
        /// announcement frame makes this method read all of the file's data frames itself before it
        /// returns.
        /// </summary>
        private bool SSLReceive(SslStream sslStream, byte[] buffer, int read)
        {
            FileStream wri = null;
            var MessageLength = 16384;
            string fileName = "";
            long length = 0;
            string md5 = "";
            var tempPath = "";
            try
            {
                if (sslStream == null)
                {
                    if (AllClients.Contains(sslStream))
                    {
                        AllClients.Remove(sslStream);
                        OnClientsChanged?.Invoke(this, AllClients.Count);
                    }
                    return false;
                }
                NetPackClass net = NetPackClass.ByteArrayToObject(buffer);

                if (net.NetPackID == 0)
                {
                    Console.WriteLine("Datei: " + net.Name);
                    length = net.Size;
                    fileName = net.Name;
                    md5 = net.MD5Checksum;
                    net.NetPackID = 1;
                    // Files are stored in a TEMP folder under the application directory.
                    var tempDir = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "/TEMP/");
                    Directory.CreateDirectory(tempDir);
                    // GetFullPath resolves segments such as "..". A name like "..\x" therefore
                    // produces a path outside tempDir, which fails the prefix check and throws.
                    tempPath = Path.GetFullPath(tempDir + fileName);
                    if (!tempPath.StartsWith(tempDir, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new UnauthorizedAccessException("Dateiname außerhalb des TEMP-Ordners: " + fileName);
                    }
                    // An existing file is deleted because FileMode.OpenOrCreate would otherwise
                    // keep the old file's trailing bytes when the new file is shorter.
                    if (File.Exists(tempPath))
                    {
                        File.Delete(tempPath);
                    }
                    try
                    {
                        // Echoes the announcement back with NetPackID 1. A failure here is only
                        // logged, and the transfer continues.
                        SendClientSSL(sslStream, net);
                    }
                    catch (Exception er)
                    {
                        WriteLog("OnSend In REC-" + er.Message);
                        WriteLog(er.StackTrace.ToString());
                    }


                    wri = new FileStream(tempPath, FileMode.OpenOrCreate);
                    // Each data frame with NetPackID 1 carries its bytes under the key "bytes",
                    // and length counts down by the size of each chunk. For example, Size 10000
                    // sent as chunks of 4096, 4096 and 1808 leaves 5904, then 1808, then 0. Frames
                    // with any other id are read but not written.
                    while (length > 0)
                    {
                        buffer = new byte[MessageLength];
                        var received = 0;
                        while (received < MessageLength)
                        {
                            var count = sslStream.Read(buffer, received, MessageLength - received);
                            if (count == 0)
                            {
                                throw new IOException("Verbindung vom Client geschlossen!");
                            }
                            received += count;
                        }

                        try
                        {
                            net = NetPackClass.ByteArrayToObject(buffer);

                            if (net.NetPackID == 1)
                            {
                                byte[] bytes = (byte[])net.ByteObject["bytes"];
                                wri.Write(bytes, 0, bytes.Length);
                                length -= bytes.Length;
                            }
                        }
                        catch (Exception er)
                        {
                            // A frame that cannot be decoded is logged as UTF-8 text, and the
                            // session ends.
                            var st = System.Text.Encoding.UTF8.GetString(buffer);
                            WriteLog("Parse Answer from Client - " + er.Message);
                            WriteLog(er.StackTrace.ToString());
                            WriteLog(st);
                            if (AllClients.Contains(sslStream))
                            {
                                AllClients.Remove(sslStream);
                                OnClientsChanged?.Invoke(this, AllClients.Count);
                            }
                            return false;
                        }
                    }
                    wri.Close();
                    Console.WriteLine("File geschrieben, prüfe MD5");
                    // At this point net is the last data frame that was decoded. If Size was 0,
                    // net is still the announcement pack. The announced MD5 is put back before the
                    // pack is sent with NetPackID 2, and the OnFileReceived handler receives the
                    // same pack and stream.
                    net.MD5Checksum = md5;
                    net.ByteObject = null;
                    net.NetPackID = 2;
                    SendClientSSL(sslStream, net);
                    this.OnFileReceived?.Invoke(this, net, sslStream);
                }

                // A pack with NetPackID 99 is what the client's CloseConnection sends.
                if (net.NetPackID == 99)
                {
                    if (AllClients.Contains(sslStream))
                    {
                        AllClients.Remove(sslStream);
                        OnClientsChanged?.Invoke(this, AllClients.Count);
                    }
                    sslStream.Close();
                    sslStream.Dispose();
                    return false;
                }
            }
            catch (Exception er)
            {
                // Any other error removes the client and ends the session without writing a log
                // entry.
                if (AllClients.Contains(sslStream))
                {
                    AllClients.Remove(sslStream);
                    OnClientsChanged?.Invoke(this, AllClients.Count);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Removes the payload and sends the pack back under the id the caller chose.
        /// </summary>
        public void SendInfo(NetPackClass net, SslStream cl, int id)
        {
            net.ByteObject = null;
            net.NetPackID = id;
            net.ListIndex = net.ListIndex;
            SendClientSSL(cl, net);
        }
        /// <summary>
        /// Increments FailRec and sends the pack back with NetPackID 0.
        /// </summary>
        public void SendAgain(NetPackClass net, SslStream cl)
        {
            net.FailRec = net.FailRec + 1;
            net.ByteObject = null;
            net.NetPackID = 0;
            net.ListIndex = net.ListIndex;
            SendClientSSL(cl, net);
        }
        /// <summary>
        /// Pads the JSON into a zero-filled 1024-byte frame. JSON longer than 1024 bytes makes
        /// Array.Copy throw, and then, just as when the write fails, the error is logged and the
        /// client is removed from AllClients.
        /// </summary>
        private void SendClientSSL(SslStream sslStream, NetPackClass msg)
        {
            try
            {
                byte[] new_bytes = new byte[1024];
                byte[] sendByte = NetPackClass.ObjectToByteArray(msg);
                Array.Copy(sendByte, new_bytes, sendByte.Length);

                sslStream.Write(new_bytes);
            }
            catch (Exception er)
            {
                WriteLog("SendClient: " + er.Message);
                WriteLog(er.StackTrace.ToString());
                if (AllClients.Contains(sslStream))
                {
                    AllClients.Remove(sslStream);
                    OnClientsChanged?.Invoke(this, AllClients.Count);
                }
            }
        }

        /// <summary>
        /// Defines the structure of config.json, with the default certificate name.
        /// </summary>
        public class ConfigTCP
        {
            public string CertName = "fileserver-01";
        }
    }
}
