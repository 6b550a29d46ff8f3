/*
 * Holds two RSS notification arguments. One carries the configured site list with its list mode;
 * the other carries only a new list mode. Both are read-only after construction.
 */
using System;

namespace Dorverix.CafeMessenger.Commands.Events
{
    using Dorverix.CafeMessenger.Data;

    public class RSSSiteListReceiveEventArg : EventArgs
    {
        private Data.RSS.RSSSiteInfo[] _rssSites;
        private RSSMode _rssMode;

        /// <summary>
        /// 설정된 RSS
        /// </summary>
        public Data.RSS.RSSSiteInfo[] RssSites
        {
            get { return _rssSites; }
        }

        /// <summary>
        /// 리스트 방식
        /// </summary>
        public RSSMode RSSMode
        {
            get { return _rssMode; }
        }

        /// <summary>
        /// Keeps the array reference as passed, so handlers see any later changes a caller makes to
        /// that array.
        /// </summary>
        public RSSSiteListReceiveEventArg(RSSMode rssMode, Data.RSS.RSSSiteInfo[] rssSites)
        {
            _rssMode = rssMode;
            _rssSites = rssSites;

        }
    }

    public class RSSModeChangeEventArg : EventArgs
    {
        private RSSMode _rssMode;

        /// <summary>
        /// 리스트 방식
        /// </summary>
        public RSSMode RSSMode
        {
            get { return _rssMode; }
        }

        public RSSModeChangeEventArg(RSSMode rssMode)
        {
            _rssMode = rssMode;
            
        }
    }
}
