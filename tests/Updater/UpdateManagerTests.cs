using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Dorverix;
using Dorverix.MiriTia.Updater.Engine;
using Dorverix.MiriTia.Updater.FileChecksum;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace CafeMessenger.Tests.Updater
{
    public class UpdateManagerTests : IDisposable
    {
        // The engine downloads and extracts into folders beside the running program (UpdateConstants),
        // here the test host's folder, which every test run on this machine shares: each test holds a
        // lock on a file there, so that two runs at once do not delete or patch from each other's download.
        private readonly FileStream _hostLock = new FileStream(Path.Combine(Application.StartupPath, "UpdateManagerTests.lock"),
            FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
        private readonly string _root = Path.Combine(Path.GetTempPath(), "cafeupd_" + Guid.NewGuid().ToString("N"));
        private readonly string _client, _server, _zip;

        // An installed copy (client) and an update folder (server, reached as a path, not over HTTP)
        // whose zip changes one file.
        public UpdateManagerTests()
        {
            _client = Path.Combine(_root, "client");
            _server = Path.Combine(_root, "server");
            Directory.CreateDirectory(_client);
            Directory.CreateDirectory(Path.Combine(_root, "new"));
            Directory.CreateDirectory(_server);
            File.WriteAllText(Path.Combine(_client, "UpdTestMessenger.exe"), "exe");
            File.WriteAllText(Path.Combine(_client, "data.txt"), "old");
            File.WriteAllText(Path.Combine(_root, "new", "data.txt"), "new");
            _zip = Path.Combine(_server, UpdateConstants.GetUpdCompFileName("6.0.1"));
            new FastZip().CreateZip(_zip, Path.Combine(_root, "new"), false, null);
            LogWriter.updateLogDirectory = Path.Combine(_root, "log");
            while (true)
            {
                try
                {
                    _hostLock.Lock(0, 1);
                    break;
                }
                catch (IOException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            _hostLock.Dispose();
        }

        [Fact]
        public void UpdatePausesAfterBackupThenPatchesTheInstalledCopy()
        {
            string chk = new FileChecksumGenerator().GenerateChecksumString(_zip);
            UpdateManager updater = new UpdateManager(new UpdateInfo(string.Format("Svr>{0}|Ver>6.0.1|chk>{1}|exe>{2}|upd>t=sso,i=kim,p=pw",
                _server, chk, Path.Combine(_client, "UpdTestMessenger.exe"))));
            updater.PauseStatus = UpdateStatus.Backup | UpdateStatus.Process_Complete;
            ManualResetEvent paused = new ManualResetEvent(false), done = new ManualResetEvent(false);
            updater.UpdatePause += (s, e) => { if (e.IsPause) paused.Set(); };
            updater.ChangeStatus += (s, e) => { if (e.Status == (UpdateStatus.Update | UpdateStatus.Process_Complete)) done.Set(); };
            updater.UpdateException += (s, e) => done.Set();

            updater.UpdateStart();
            Assert.True(paused.WaitOne(20000));
            Assert.Equal("old", File.ReadAllText(Path.Combine(_client, "data.txt")));
            updater.GoNextProcess(true);
            Assert.True(done.WaitOne(20000));

            Assert.Equal(UpdateStatus.Update | UpdateStatus.Process_Complete, updater.Status);
            Assert.Equal("new", File.ReadAllText(Path.Combine(_client, "data.txt")));
            string backup = Directory.GetFiles(Path.Combine(_client, "Backup"))[0];
            using (ZipFile zip = new ZipFile(backup))
                Assert.Equal("old", new StreamReader(zip.GetInputStream(zip.GetEntry("data.txt"))).ReadToEnd());
            Assert.False(Directory.Exists(UpdateConstants.DownloadTempDirectory));
        }

        [Fact]
        public void WrongChecksumRetriesTheDownloadThenFailsWithoutPatching()
        {
            UpdateManager updater = new UpdateManager(new UpdateInfo(string.Format("Svr>{0}|Ver>6.0.1|chk>{1}|exe>{2}",
                _server, "0123456789abcdef0123456789abcdef", Path.Combine(_client, "UpdTestMessenger.exe"))));
            ManualResetEvent done = new ManualResetEvent(false);
            int downloads = 0;
            string message = null;
            updater.ChangeStatus += (s, e) => { if (e.Status == (UpdateStatus.FileDownload | UpdateStatus.Process_Complete)) Interlocked.Increment(ref downloads); };
            updater.UpdateException += (s, e) => { message = e.Message; done.Set(); };

            updater.UpdateStart();
            Assert.True(done.WaitOne(20000));

            Assert.Equal(5, downloads);
            Assert.Contains("retry count:6", message);
            Assert.Equal("old", File.ReadAllText(Path.Combine(_client, "data.txt")));
            Assert.False(Directory.Exists(Path.Combine(_client, "Backup")));
        }
    }
}
