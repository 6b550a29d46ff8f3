/*
 * Describes a voice mail delete: the voice mail type, the delete method, and the string keys of
 * the items, held in a list that starts empty.
 */
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.Commands.Events
{
    using Data;
    using System.Collections.Generic;
    using Dorverix.CafeMessenger.Data.DataTables;

    public class VoiceMailDeleteEventArgs : CommandEventArgs
    {
        private DeleteType _delType;
        private VoiceMailType _voiceMailType;
        private List<string> m_items;

        /// <summary>
        /// 삭제 방법
        /// </summary>
        public DeleteType DeleteType
        {
            get { return _delType; }
            internal set { _delType = value; }
        }

        public VoiceMailType VoiceMailType
        {
            get { return _voiceMailType; }
            internal set { _voiceMailType = value; }
        }

        public List<string> Items { get { return m_items; } }

        /// <summary>
        /// Reads the list created by the parameterless constructor, which the other constructor
        /// chains to. It therefore returns 0 rather than failing before any keys are added.
        /// </summary>
        public int Count { get { return m_items.Count; } }

        public VoiceMailDeleteEventArgs()
        {
            m_items = new List<string>();
        }

        public VoiceMailDeleteEventArgs(VoiceMailType voiceMailType, DeleteType delType)
            : this()
        {
            _voiceMailType = voiceMailType;
            _delType = delType;
        }
    }
}
