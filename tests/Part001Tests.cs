using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using AsyncHandler;
using Examples;
using Xunit;

namespace Tests
{
    /// <summary>001: an upload from AsyncClient to AsyncServer over TLS on 127.0.0.1 (examples/Part001.cs).</summary>
    public class Part001Tests
    {
        [Fact]
        public void FileArrivesByteForByteAndClientSeesIds0To4()
        {
            // Seed 1 fills the 45000 bytes the same way on every run, so a mismatch can be
            // reproduced.
            var (upload, bytes) = Upload(false);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, upload.IDs);
            Assert.Equal(bytes, File.ReadAllBytes(upload.resultClass.ArchivPfad));
        }

        [Fact]
        public void WrongMd5GetsSendAgainAndSecondTryArrives()
        {
            var (upload, bytes) = Upload(true);
            // The wrong MD5 makes the first pass through IDs 0 to 2 get rejected and sent again;
            // only the second pass goes on to 3 and 4.
            Assert.Equal(new[] { 0, 1, 2, 0, 1, 2, 3, 4 }, upload.IDs);
            Assert.Equal(bytes, File.ReadAllBytes(upload.resultClass.ArchivPfad));
        }

        /// <summary>The server closes the connection after the handshake: the client stops and reports it.</summary>
        [Fact]
        public void ClientEndsWhenServerClosesTheConnection()
        {
            using RSA rsa = RSA.Create(2048);
            // The subject CN and the DNS entry in the SAN both carry Part001.CertName.
            var req = new CertificateRequest("CN=" + Part001.CertName, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var san = new SubjectAlternativeNameBuilder();
            san.AddDnsName(Part001.CertName);
            req.CertificateExtensions.Add(san.Build());
            using X509Certificate2 cert = req.CreateSelfSigned(DateTimeOffset.Now.AddMinutes(-5), DateTimeOffset.Now.AddDays(1));
            using X509Certificate2 root = X509CertificateLoader.LoadCertificate(cert.RawData);
            // The self-signed certificate goes into the current user's Root store so the client's
            // TLS check accepts it; the finally block removes it again.
            using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(root);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // This accepts one connection, finishes the handshake and then disposes the
                // stream, so the client sees the connection close right after the handshake.
                Task.Run(() =>
                {
                    using TcpClient cl = listener.AcceptTcpClient();
                    using var ssl = new SslStream(cl.GetStream());
                    ssl.AuthenticateAsServer(cert);
                });
                var client = new AsyncClient();
                var init = Task.Run(() => client.InitClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
                // The 30-second bound makes a client that hangs fail the test instead of blocking
                // it.
                Assert.True(init.Wait(TimeSpan.FromSeconds(30)));
                Assert.False(init.Result);
                Assert.False(client.Connected);
            }
            finally
            {
                listener.Stop();
                store.Remove(root);
            }
        }

        private static (Part001.Upload, byte[]) Upload(bool falscheMD5)
        {
            string folder = Path.Combine(Path.GetTempPath(), "part001-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            byte[] bytes = new byte[45000];
            new Random(1).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(folder, "plan.pdf"), bytes);
            // Binding to port 0 lets the system pick a free port; the listener is stopped so the
            // server in Hochladen can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return (Part001.Hochladen(port, Path.Combine(folder, "plan.pdf"), Path.Combine(folder, "archiv"), falscheMD5), bytes);
        }
    }
}
