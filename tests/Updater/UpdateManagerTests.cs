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
        private AppDomain _domain;

        /// <summary>
        /// An UpdateManager run in a domain of its own. The engine downloads through WebClient, which
        /// hands the completion to the synchronization context of the pool thread that started it; in
        /// the test process, controls that program code creates on pool threads leave Windows Forms
        /// contexts there, and under Mono these post to the thread that made the first one, which
        /// runs them only while a test on it pumps (the updater's own process has its message loop
        /// there). A new domain starts with none.
        /// </summary>
        private class Run : MarshalByRefObject
        {
            private readonly ManualResetEvent _paused = new ManualResetEvent(false), _done = new ManualResetEvent(false);
            private UpdateManager _updater;
            public int Downloads;
            public string Message;

            public void Start(string info, string logDirectory, UpdateStatus pauseStatus)
            {
                LogWriter.updateLogDirectory = logDirectory;
                _updater = new UpdateManager(new UpdateInfo(info));
                _updater.PauseStatus = pauseStatus;
                _updater.UpdatePause += (s, e) => { if (e.IsPause) _paused.Set(); };
                _updater.ChangeStatus += (s, e) =>
                {
                    if (e.Status == (UpdateStatus.FileDownload | UpdateStatus.Process_Complete))
                        Interlocked.Increment(ref Downloads);
                    if (e.Status == (UpdateStatus.Update | UpdateStatus.Process_Complete))
                        _done.Set();
                };
                _updater.UpdateException += (s, e) => { Message = e.Message + " " + e.Ex?.Message; _done.Set(); };
                _updater.UpdateStart();
            }

            public bool Paused() { return _paused.WaitOne(20000); }
            public void GoNext() { _updater.GoNextProcess(true); }
            public bool Done() { return _done.WaitOne(20000); }
            public UpdateStatus Status { get { return _updater.Status; } }
        }

        private Run StartUpdate(string chk, UpdateStatus pauseStatus)
        {
            _domain = AppDomain.CreateDomain("updater", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            Run run = (Run)_domain.CreateInstanceAndUnwrap(typeof(Run).Assembly.FullName, typeof(Run).FullName);
            run.Start(string.Format("Svr>{0}|Ver>6.0.1|chk>{1}|exe>{2}|upd>t=sso,i=kim,p=pw", _server, chk, Path.Combine(_client, "UpdTestMessenger.exe")),
                Path.Combine(_root, "log"), pauseStatus);
            return run;
        }

        // An installed copy (client, its program the messenger's exe) and an update folder (server,
        // reached as a path, not over HTTP) whose zip changes one file.
        public UpdateManagerTests()
        {
            _client = Path.Combine(_root, "client");
            _server = Path.Combine(_root, "server");
            Directory.CreateDirectory(_client);
            Directory.CreateDirectory(Path.Combine(_root, "new"));
            Directory.CreateDirectory(_server);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DorverixCafeMessenger.exe"), Path.Combine(_client, "UpdTestMessenger.exe"));
            File.WriteAllText(Path.Combine(_client, "data.txt"), "old");
            File.WriteAllText(Path.Combine(_root, "new", "data.txt"), "new");
            _zip = Path.Combine(_server, UpdateConstants.GetUpdCompFileName("6.0.1"));
            new FastZip().CreateZip(_zip, Path.Combine(_root, "new"), false, null);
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
            if (_domain != null)
                AppDomain.Unload(_domain);
            _hostLock.Dispose();
        }

        [Fact]
        public void UpdatePausesAfterBackupThenPatchesTheInstalledCopy()
        {
            Run updater = StartUpdate(new FileChecksumGenerator().GenerateChecksumString(_zip), UpdateStatus.Backup | UpdateStatus.Process_Complete);
            Assert.True(updater.Paused());
            Assert.Equal("old", File.ReadAllText(Path.Combine(_client, "data.txt")));
            updater.GoNext();
            Assert.True(updater.Done());

            Assert.Equal(UpdateStatus.Update | UpdateStatus.Process_Complete, updater.Status);
            Assert.Equal("new", File.ReadAllText(Path.Combine(_client, "data.txt")));
            string backup = Directory.GetFiles(Path.Combine(_client, "Backup"))[0];
            Assert.Equal("CafeMessenger_6.0.0_Backup.zip", Path.GetFileName(backup));
            using (ZipFile zip = new ZipFile(backup))
                Assert.Equal("old", new StreamReader(zip.GetInputStream(zip.GetEntry("data.txt"))).ReadToEnd());
            Assert.False(Directory.Exists(UpdateConstants.DownloadTempDirectory));
        }

        [Fact]
        public void WrongChecksumRetriesTheDownloadThenFailsWithoutPatching()
        {
            Run updater = StartUpdate("0123456789abcdef0123456789abcdef", 0);
            Assert.True(updater.Done());

            Assert.Equal(5, updater.Downloads);
            Assert.Contains("retry count:6", updater.Message);
            Assert.Equal("old", File.ReadAllText(Path.Combine(_client, "data.txt")));
            Assert.False(Directory.Exists(Path.Combine(_client, "Backup")));
        }

        [Fact]
        public void AMissingProgramIsNamedInTheFailure()
        {
            File.Delete(Path.Combine(_client, "UpdTestMessenger.exe"));
            Run updater = StartUpdate("0", 0);
            Assert.True(updater.Done());

            Assert.Contains(Path.Combine(_client, "UpdTestMessenger.exe"), updater.Message);
        }
    }
}
