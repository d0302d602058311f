using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
            var (upload, bytes) = Upload(false);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, upload.IDs);
            Assert.Equal(bytes, File.ReadAllBytes(upload.resultClass.ArchivPfad));
        }

        [Fact]
        public void WrongMd5GetsSendAgainAndSecondTryArrives()
        {
            var (upload, bytes) = Upload(true);
            Assert.Equal(new[] { 0, 1, 2, 0, 1, 2, 3, 4 }, upload.IDs);
            Assert.Equal(bytes, File.ReadAllBytes(upload.resultClass.ArchivPfad));
        }

        private static (Part001.Upload, byte[]) Upload(bool falscheMD5)
        {
            string folder = Path.Combine(Path.GetTempPath(), "part001-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            byte[] bytes = new byte[45000];
            new Random(1).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(folder, "plan.pdf"), bytes);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return (Part001.Hochladen(port, Path.Combine(folder, "plan.pdf"), Path.Combine(folder, "archiv"), falscheMD5), bytes);
        }
    }
}
