/*
 * Defines log levels as single-bit flags that combine into a filter mask, and the logger kinds
 * that select a writer.
 */
using System;

namespace Cafe.Lib.Logger.Enums
{
    [Flags]
    public enum LogLevel
    {
        DEBUG = 0x01,

        INFO = 0x02,

        WARN = 0x04,

        ERROR = 0x08,

        /// <summary>
        /// 0x0F, so every level passes the filter.
        /// </summary>
        ALL = DEBUG | INFO | WARN | ERROR,
    }

    public enum LoggerType
    {
        NOMAL = 0x00,

        SECU = 0x01,

        File = 0x02,

        DEBUG = 0x03,

        NullLogger = 0x04,
    }
}
