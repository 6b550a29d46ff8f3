using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Cafe.Lib.Logger;
using Cafe.Lib.Logger.Enums;
using Cafe.Lib.Logger.Info;
using Dorverix.CafeMessenger.Log;
using Xunit;

namespace CafeMessenger.Tests.Logger
{
    public class LoggerTests
    {
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cafelog_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string[] WaitForLines(string folder, int count)
        {
            for (int i = 0; i < 100; i++)
            {
                string[] lines = Directory.Exists(folder)
                    ? Directory.GetFiles(folder, "*.log", SearchOption.AllDirectories).SelectMany(File.ReadAllLines).ToArray()
                    : new string[0];
                if (lines.Length >= count)
                    return lines;
                Thread.Sleep(50);
            }
            return new string[0];
        }

        [Fact]
        public void NormalLoggerWritesItsLevelsToTheDailyFile()
        {
            string root = NewFolder();
            ILogger log = LogManager.GetLogger(new LogSettingInfo(LoggerType.File, root, "Log", "Core"));
            var raised = new List<LogMsg>();
            log.LogWrited += raised.Add;

            log.DEBUG("not at the default level");
            log.INFO("connected to {0}", "127.0.0.1");
            log.ERROR("failed");

            string[] lines = WaitForLines(Path.Combine(root, "Log"), 2);
            Assert.Equal(2, lines.Length);
            Assert.Contains("##INFO##", lines[0]);
            Assert.EndsWith("connected to 127.0.0.1", lines[0]);
            Assert.Contains("##ERROR##", lines[1]);
            Assert.Equal(2, raised.Count);
            Assert.True(File.Exists(Path.Combine(root, "Log", "Core_" + DateTime.Now.ToString("yyyyMMdd") + ".log")));
        }

        [Fact]
        public void SecureAndNullLoggersRaiseEntriesButKeepNoFile()
        {
            foreach (LoggerType type in new[] { LoggerType.SECU, LoggerType.NullLogger })
            {
                string root = NewFolder();
                ILogger log = LogManager.GetLogger(new LogSettingInfo(type, root, "Log", "Wpf"));
                var raised = new List<LogMsg>();
                log.LogWrited += raised.Add;

                log.WARN("kept in memory");
                Thread.Sleep(200);

                Assert.Single(raised);
                Assert.Equal(LogLevel.WARN, raised[0].Level);
                Assert.Empty(WaitForLines(Path.Combine(root, "Log"), 1));
            }
        }

        [Fact]
        public void LogReaderRaisesEachMessageWrittenToTheFile()
        {
            string file = Path.Combine(NewFolder(), "net.log");
            var first = new LogMessage(LogType.Message, LogCategory.Network, 1, (int)LogCode.Event_Connected, "Core",
                LogMessage.GetLogSubject(LogCode.Event_Connected), LogMessage.GetLogMessage(LogCode.Event_Connected, "127.0.0.1:9000"), "data");
            var second = new LogMessage(LogType.Error, LogCategory.Data, 0, -1, "Cmd", "parse", "bad xml", "stack\r\ntrace", "remark");
            File.WriteAllLines(file, new[] { first.ToString(), "not a log line", second.ToString() });

            var read = new List<LogMessage>();
            var errors = new List<ReadLogMessageEventArgs>();
            using (var reader = new LogReader(file) { IsWriteData = true, IsWriteRemarks = true })
            {
                reader.ReadLogMessage += (s, e) => read.Add(e.Message);
                reader.ReadException += (s, e) => errors.Add(e);
                reader.Start(false);
            }

            Assert.Empty(errors);
            Assert.Equal(2, read.Count);
            Assert.Equal(LogCode.ConnectSuccess, (LogCode)read[0].Code);
            Assert.Equal("Connected to 127.0.0.1:9000", read[0].Message);
            Assert.Equal(LogCategory.Data, read[1].Category);
            Assert.Equal("stack  trace", read[1].Data);
            Assert.Equal("remark", read[1].Remarks);
        }
    }
}
