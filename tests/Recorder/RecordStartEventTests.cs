using AxModernACRServiceLib;
using Xunit;

namespace CafeMessenger.Tests.Recorder
{
    public class RecordStartEventTests
    {
        // Mono cannot site an ActiveX control, so the control's connection point is played by a
        // direct call on the sink that CreateSink would have connected to it.
        [Fact]
        public void RecordStartFromTheSinkReachesTheWrapperHandler()
        {
            AxModernACRService ax = new AxModernACRService();
            object sender = null;
            _DModernACRServiceEvents_RecordStartEventEvent got = null;
            ax.RecordStartEvent += (s, e) => { sender = s; got = e; };

            ModernACRServiceLib._DModernACRServiceEvents sink = new AxModernACRServiceEventMulticaster(ax);
            sink.RecordStartEvent(3, @"rec\20240101_2001.wav", "call-42");

            Assert.Same(ax, sender);
            Assert.Equal(3, got.resultCode);
            Assert.Equal(@"rec\20240101_2001.wav", got.recordFilename);
            Assert.Equal("call-42", got.userData);
        }
    }
}
