/*
 * Runs ResultsServer and MessagingServer in this process on one loopback port and drives the
 * result package and online messenger against them. xUnit builds a new instance per test, so each
 * test gets its own port and servers, and Dispose stops both. Tests cover posting a saved package
 * and downloading it back, failure on an unserved path, update checks against the versions given
 * to the messaging server, refused key activation and verification, set-completion replies and the
 * license falling back to the basic edition.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Minotec.BenchmarkUtility;
using Minotec.PCMark7.PCMarkEssence;
using StandIns;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The stand-in servers run in this process on a free port of this machine.
    /// </summary>
    public class StandInTests : IDisposable
    {
        private readonly string server;
        private readonly ResultsServer results;
        private readonly MessagingServer messaging;

        public StandInTests()
        {
            // Binding to port 0 lets the system choose a free port; the listener is then stopped
            // so the servers can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = "http://localhost:" + port;
            results = new ResultsServer(port);
            results.Start();
            // The two version strings here are what the update test expects back as the latest
            // versions.
            messaging = new MessagingServer(port, "1.4.0", "4.0");
            messaging.Start();
        }

        public void Dispose()
        {
            results.Stop();
            messaging.Stop();
        }

        /// <summary>
        /// Each call returns a new messenger whose Localhost address points at the local messaging
        /// path, with Localhost then selected as its server.
        /// </summary>
        private IOnlineMessenger Messenger()
        {
            IOnlineMessenger messenger = BenchmarkUtilityFactory.CreateOnlineMessenger();
            messenger.SetUrl(ServerChoice.Localhost, server + "/messaging/pcm7");
            messenger.Server = ServerChoice.Localhost;
            return messenger;
        }

        [Fact]
        public void SavedPackageIsPostedAndFetchedBack()
        {
            IResultPackage package = BenchmarkUtilityFactory.CreateResultPackage();
            package.Result = "<benchmark />";
            string file = Path.GetTempFileName();
            package.Save(file);
            package.SetUrl(ServerChoice.Localhost, server + "/receiver/pcm7");
            package.Server = ServerChoice.Localhost;

            package.Post(file);
            // Post completes in the background; IsPosting is polled every 100 ms for at most about
            // 10 s before the outcome is read.
            for (int wait = 0; package.IsPosting && wait < 100; wait++)
            {
                Thread.Sleep(100);
            }

            Assert.True(package.GetPostSuccess(), package.GetPostError());
            Assert.StartsWith(server + "/receiver/results/", package.GetPostResponseUrl());
            // The response URL must serve back the exact bytes of the saved file.
            Assert.Equal(File.ReadAllBytes(file), new WebClient().DownloadData(package.GetPostResponseUrl()));
            File.Delete(file);
        }

        [Fact]
        public void PostToNoServerFails()
        {
            IResultPackage package = BenchmarkUtilityFactory.CreateResultPackage();
            package.SetUrl(ServerChoice.Localhost, server + "/nothing-here");
            package.Server = ServerChoice.Localhost;
            package.Post();
            for (int wait = 0; package.IsPosting && wait < 100; wait++)
            {
                Thread.Sleep(100);
            }
            // The test expects a post to this path to end unsuccessful with a non-empty error
            // text.
            Assert.False(package.GetPostSuccess());
            Assert.NotEqual("", package.GetPostError());
        }

        [Fact]
        public void UpdateCheckComparesVersions()
        {
            bool update;
            string message, url, latestBenchmark, latestSystemInfo;
            // Asking with 1.3.0 against the served 1.4.0 reports an update, while asking with
            // 1.4.0 reports none; the true return value is separate from the update flag.
            Assert.True(Messenger().RequestApplicationUpdate("1.3.0", "4.0", "en_US", out update, out message, out url, out latestBenchmark, out latestSystemInfo));
            Assert.True(update);
            Assert.Equal(new[] { "1.4.0", "4.0" }, new[] { latestBenchmark, latestSystemInfo });
            Assert.NotEqual("", url);

            Assert.True(Messenger().RequestApplicationUpdate("1.4.0", "4.0", "en_US", out update, out message, out url, out latestBenchmark, out latestSystemInfo));
            Assert.False(update);
        }

        [Fact]
        public void KeyActivationAndVerificationAreRefused()
        {
            bool valid;
            string activationId, message, url;
            int remaining;
            // Both requests return true because an answer arrived, while valid stays false;
            // verification also returns a non-empty message.
            Assert.True(Messenger().RequestActivateKey("hash", "PRO", "1.4.0", "4.0", "en_US", out valid, out activationId, out remaining, out message, out url));
            Assert.False(valid);
            Assert.True(Messenger().RequestVerifyKey("hash", "id", "1.4.0", "4.0", "en_US", out valid, out remaining, out message, out url));
            Assert.False(valid);
            Assert.NotEqual("", message);
        }

        [Fact]
        public void SetCompleteIsAnsweredWithAnAddress()
        {
            string url;
            Assert.True(Messenger().RequestSetComplete("run-1", "Text editing", out url));
            // The reply URL carries the run id as a path segment.
            Assert.StartsWith(server + "/messaging/runs/run-1/", url);
        }

        [Fact]
        public void RequestToNoServerReturnsFalse()
        {
            IOnlineMessenger messenger = Messenger();
            // Selecting Development with the unserved path makes the request return false, and url
            // comes back as an empty string.
            messenger.Server = ServerChoice.Development;
            messenger.SetUrl(ServerChoice.Development, server + "/nothing-here");
            string url;
            Assert.False(messenger.RequestSetComplete("run-1", "set", out url));
            Assert.Equal("", url);
        }

        [Fact]
        public void KeyThatIsNotValidStaysBasicOnline()
        {
            // With a messenger present, ValidateKey asks online; the refusal keeps the Basic
            // edition and leaves the static Identifier.Key blank, as in the offline test.
            LicenseManager manager = new LicenseManager(Messenger(), "4.0");
            manager.ValidateKey("2345-6789-ACDE-FHJK", "4.0", true);
            Assert.Equal(LicenseManager.ProductEdition.Basic, manager.Edition);
            Assert.Equal("", Identifier.Key);
        }
    }
}
