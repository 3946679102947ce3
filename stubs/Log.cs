// Stand-in for the maker's logging library (namespace Common.Log), which can't be had:
// each message is written as one line to standard output.
using System;

namespace Common.Log
{
    /// <summary>
    /// Level of a log message.
    /// </summary>
    public enum ErrLevel
    {
        Debug
    }

    /// <summary>
    /// One log message.
    /// </summary>
    public class MsgInfo
    {
        /// <summary>
        /// Title of the message.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Text of the message.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Level of the message.
        /// </summary>
        public ErrLevel ErrLevel { get; set; }
    }

    /// <summary>
    /// Writes log messages.
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// Writes the level, caption and content of the message as one line to standard output.
        /// </summary>
        public static void WriteLog(MsgInfo msg)
        {
            Console.WriteLine("[{0}] {1}: {2}", msg.ErrLevel, msg.Caption, msg.Content);
        }
    }
}
