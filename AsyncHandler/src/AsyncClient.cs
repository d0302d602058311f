/*
 * Connects to a server over TCP, secures the socket with TLS, and then blocks inside InitClient,
 * reading fixed 1024-byte frames and decoding each one as a JSON NetPackClass for the
 * OnServerAnswer event. InitClient does not return while the connection stays open, so SetRawData
 * and CloseConnection have to be called from another thread. Those two methods share the sslStream
 * field that InitClient stores after the handshake. Failures are reported through OnErrorTransfer,
 * and they clear Connected, which ends the read loop.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace AsyncHandler
{
    public class AsyncClient
    {
        /// <summary>
        /// Created fresh by each InitClient call and closed and disposed by CloseConnection.
        /// </summary>
        TcpClient client;
        string SSLCertName = "fileserver-01";
        /// <summary>
        /// Set to true only after the TLS handshake succeeds, and it keeps the receive loop in
        /// InitClient running. It is cleared by any receive or send failure and by CloseConnection.
        /// </summary>
        public bool Connected;
        public delegate void OnServerReceived(object sender, NetPackClass netpack);
        public event OnServerReceived OnServerAnswer;
        public delegate void OnError(object sender, Exception ex);
        public event OnError OnErrorTransfer;
        public event OnTransferClosed OnClosed;
        public delegate void OnTransferClosed(object sender);

        /// <summary>
        /// Searches the current user's personal store for valid certificates whose subject name
        /// contains SSLCertName. Search[0] throws when nothing matches.
        /// </summary>
        private X509Certificate getClientCert()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            var Search = store.Certificates.Find(
                                   X509FindType.FindBySubjectName,
                                   SSLCertName,
                                   validOnly: true);
            store.Close();
            return Search[0];

        }
        /// <summary>
        /// Runs the same search as getClientCert but returns the whole collection, which may be
        /// empty.
        /// </summary>
        private X509Certificate2Collection getClientCerts()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            var Search = store.Certificates.Find(
                                   X509FindType.FindBySubjectName,
                                   SSLCertName,
                                   validOnly: true);
            store.Close();
            return Search;

        }


        /// <summary>
        /// Resolves the host, connects, authenticates and then stays in the receive loop. It
        /// returns false when the HTTP fallback fails or when the session ends with an exception.
        /// </summary>
        public bool InitClient(string ip, int port)
        {
            // An empty string means the host is not resolved yet, and the check below relies on
            // that.
            var resolvedIp = "";

            // Kein Dev Server, Name prüfen
            if (ip != "192.168.33.11")
            {
                if (!ip.StartsWith("http://") && !ip.StartsWith("https://"))
                {
                    ip = "http://" + ip;
                }
                Uri myUri = new Uri(ip);
                try
                {
                    // Takes the first address the lookup returns, which may be IPv4 or IPv6.
                    resolvedIp = Dns.GetHostAddresses(myUri.Host)[0].ToString();
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                }
                // When the first lookup failed, an HTTP GET to the same URI is tried. If that
                // request throws, InitClient returns false; otherwise the lookup is repeated once.
                if (resolvedIp == "")
                {
                    // Nochmal prüfen
                    try
                    {

                        var http = (HttpWebRequest)WebRequest.Create(ip);
                        http.Method = "GET";

                        var response = (HttpWebResponse)http.GetResponse();
                        var stream = response.GetResponseStream();
                        var sr = new StreamReader(stream);
                        var content = sr.ReadToEnd();



                        myUri = new Uri(ip);
                        try
                        {
                            resolvedIp = Dns.GetHostAddresses(myUri.Host)[0].ToString();
                        }
                        catch (Exception e)
                        {
                            System.Console.WriteLine(e.Message);
                        }

                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }

            }
            else
            {
                // The one fixed address is used as it is, with no name lookup.
                resolvedIp = ip;
            }

            // If both lookups failed, resolvedIp is still empty and Parse throws here, outside the
            // try. That exception reaches the caller rather than OnErrorTransfer.
            IPAddress serverip = IPAddress.Parse(resolvedIp);
            client = new TcpClient();
            client.Client.ReceiveBufferSize = 9999999;

            try
            {
                client.Connect(serverip, port);



                // With leaveInnerStreamOpen set to false, closing sslStream also closes the
                // network stream. The callback decides whether the server certificate is accepted.
                SslStream sslStream = new SslStream(
                     client.GetStream(),
                     false,
                     new RemoteCertificateValidationCallback(CertificateValidationCallback)
                 );

                // The host name given here is checked against the server certificate. A mismatch
                // becomes a policy error, so the callback rejects it and this call throws into the
                // catch below.
                sslStream.AuthenticateAsClient("fileserver-01.corp.example");
                this.sslStream = sslStream;

                // Each server message is a fixed 1024-byte frame, matching the padding in the
                // server's SendClientSSL.
                int messagelength = 1024;
                byte[] buffer = new byte[messagelength];
                this.Connected = true;
                while (this.Connected)
                {
                    buffer = new byte[messagelength];
                    var read = 0;
                    // Read may return fewer bytes than requested, so reading continues until the
                    // frame is full. For example, reads of 600 and 424 bytes fill one 1024-byte
                    // frame. A read of zero bytes means the server closed the connection.
                    while (read < messagelength)
                    {
                        var count = sslStream.Read(buffer, read, messagelength - read);
                        if (count == 0)
                        {
                            throw new IOException("Verbindung vom Server geschlossen!");
                        }
                        read += count;
                    }
                    if (read >= messagelength)
                    {
                        this.SSLReceive(sslStream, buffer, read);
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, including a handshake rejection or the server closing, ends the
                // session here with Connected set to false.
                this.Connected = false;
                if (this.OnErrorTransfer != null)
                {
                    this.OnErrorTransfer.Invoke(this, e);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the bytes as they are, with no framing, so the caller must pad them to the frame
        /// size the server expects. It returns false without writing when the client is not
        /// connected or the stream cannot be written.
        /// </summary>
        public bool SetRawData(byte[] bytes, SocketFlags flags = SocketFlags.Partial)
        {
            try
            {
                if (!this.Connected)
                {
                    return false;
                }
                if (client.Client != null && client.Connected && sslStream != null && sslStream.CanWrite)
                {

                    sslStream.Write(bytes, 0, bytes.Length);

                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (this.OnErrorTransfer != null)
                {
                    this.OnErrorTransfer.Invoke(this, ex);
                }
                this.Connected = false;
                return false;
            }
            return true;
        }
        SslStream sslStream;
        /// <summary>
        /// Decodes one frame as a JSON NetPackClass and hands it to OnServerAnswer. Exceptions from
        /// decoding or from the handler are swallowed, so a single bad frame does not end the loop
        /// in InitClient.
        /// </summary>
        private void SSLReceive(SslStream sslStream, byte[] buffer, int read)
        {
            try
            {
                if (sslStream != null)
                {

                    NetPackClass net = NetPackClass.ByteArrayToObject(buffer);
                    if (OnServerAnswer != null)
                    {
                        OnServerAnswer.Invoke(this, net);
                    }
                }
                else
                {
                    this.Connected = false;
                    if (this.OnErrorTransfer != null)
                    {
                        this.OnErrorTransfer.Invoke(this, new Exception("Kein SSL Stream möglich!"));
                    }
                }
            }
            catch (Exception er)
            {
            }
        }

        /// <summary>
        /// Sends a pack with NetPackID 99, which the server's SSLReceive treats as the end of the
        /// session. The pack's JSON is copied to the start of a zero-filled buffer of 16 * 1024 =
        /// 16384 bytes, which is the frame size the server reads. After that, the stream and socket
        /// are closed and OnClosed is raised.
        /// </summary>
        public void CloseConnection()
        {

            NetPackClass closepack = new NetPackClass();
            closepack.NetPackID = 99;
            closepack.Name = "";
            closepack.Size = 0;

            var MessageLength = 1024;
            byte[] sendByte = NetPackClass.ObjectToByteArray(closepack);
            byte[] new_bytes = new byte[MessageLength * 16];
            Array.Copy(sendByte, new_bytes, sendByte.Length);

            this.SetRawData(new_bytes);
            if (sslStream != null)
            {
                sslStream.Close();
            }
            client.Close();
            client.Dispose();
            this.Connected = false;
            this.OnClosed?.Invoke(this);
        }

        /// <summary>
        /// Accepts the server certificate only when SslPolicyErrors is None. Any name mismatch,
        /// chain problem or missing certificate makes AuthenticateAsClient fail.
        /// </summary>
        private static bool CertificateValidationCallback(
       object sender,
       X509Certificate certificate,
       X509Chain chain,
       SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                Console.WriteLine("SSL Certificate Validation Error!");
                Console.WriteLine(sslPolicyErrors.ToString());

                // Return false to indicate that the certificate validation failed,
                // True otherwise.

                return false;
            }

            return true;
        }
        /// <summary>
        /// Prints the subject, validity dates, issuer, serial number, hash and key details of a
        /// certificate to the console.
        /// </summary>
        static void showCertificateInfo(X509Certificate remoteCertificate, bool verbose)
        {
            Console.WriteLine("Certficate Information for:\n{0}\n", remoteCertificate.Subject);
            Console.WriteLine("Valid From:      \n{0}", remoteCertificate.GetEffectiveDateString());
            Console.WriteLine("Valid To:        \n{0}", remoteCertificate.GetExpirationDateString());
            Console.WriteLine("Certificate Format:     \n{0}\n", remoteCertificate.GetFormat());
            Console.WriteLine("Issuer Name:     \n{0}", remoteCertificate.Issuer);
            Console.WriteLine("Serial Number:   \n{0}", remoteCertificate.GetSerialNumberString());
            Console.WriteLine("Hash:            \n{0}", remoteCertificate.GetCertHashString());
            Console.WriteLine("Key Algorithm:   \n{0}", remoteCertificate.GetKeyAlgorithm());
            Console.WriteLine("Key Algorithm Parameters:     \n{0}", remoteCertificate.GetKeyAlgorithmParametersString());
            Console.WriteLine("Public Key:     \n{0}", remoteCertificate.GetPublicKeyString());

        }
    }
}
