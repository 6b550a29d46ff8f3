/*
 * Describes a voice recording delete by its delete method and file name, both settable only inside
 * the assembly.
 */
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Commands.Events
{
    using Dorverix.CafeMessenger.Core.Commands;

    public class VoiceRecordingDeleteEventArgs : CommandEventArgs
    {
        private DeleteType _delType;
        private string _fileName;

        /// <summary>
        /// 확인된 것, 전체 등과 같은 조건을 식별
        /// </summary>
        public DeleteType DeleteType
        {
            get { return _delType; }
            internal set { _delType = value; }
        }

        /// <summary>
        /// 파일 이름
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            internal set { _fileName = value; }
        }

        /// <summary>
        /// DeleteType keeps its enum default and FileName stays null here.
        /// </summary>
        public VoiceRecordingDeleteEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Sets only the delete method, so FileName stays null until it is assigned.
        /// </summary>
        public VoiceRecordingDeleteEventArgs(DeleteType delType) : this()
        {
            _delType = delType;
        }
    }
}
