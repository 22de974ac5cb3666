using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace FenmeTia.Tests
{
    /// <summary>
    /// The stand-in cloud server on a free loopback port, serving a folder with device DEV001
    /// (projects 工程A with two files and 工程B with one) and a version file. The program's
    /// settings, read from the config file at each use, are pointed at it.
    /// </summary>
    public sealed class CloudFixture : IDisposable
    {
        public readonly string Root = SdtFiles.NewDir();
        public CloudServer.Server Server;

        public CloudFixture()
        {
            var a = Path.Combine(Root, "DEV001", "工程A");
            Directory.CreateDirectory(a);
            Directory.CreateDirectory(Path.Combine(Root, "DEV001", "工程B"));
            File.Copy(SdtFiles.Write(".SDT"), Path.Combine(a, "ZK-1.SDT"));
            File.Copy(SdtFiles.Write(".SDS"), Path.Combine(a, "ZK-2.SDS"));
            File.Copy(SdtFiles.Write(".SDT"), Path.Combine(Root, "DEV001", "工程B", "ZK-9.SDT"));
            File.WriteAllText(Path.Combine(Root, "ver_analyse.json"), "{\"UpdateTime\":\"2030-01-02 03:04:05\"}");

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new CloudServer.Server(Root, port);

            var config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                $"<add key=\"CloudServerUrl\" value=\"{Server.BaseUrl}file/\" />" +
                $"<add key=\"VersionFileUrl\" value=\"{Server.BaseUrl}ver_analyse.json\" />" +
                "</appSettings></configuration>");
        }

        /// <summary>Runs body with the server down, then starts it again on the same port.</summary>
        public void Down(Action body)
        {
            var port = Server.Port;
            Server.Dispose();
            try
            {
                body();
            }
            finally
            {
                Server = new CloudServer.Server(Root, port);
            }
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    [CollectionDefinition("cloud")]
    public class CloudCollection : ICollectionFixture<CloudFixture>
    {
    }
}
