/*
 * Writes each log message to standard error as one line: local time in round-trip "O" format, then
 * level, caption and content.
 */
using System;

namespace Common.Log
{
    public enum ErrLevel
    {
        Debug,
        Error
    }

    public class MsgInfo
    {
        public string Caption;
        public string Content;
        public ErrLevel ErrLevel;
    }

    public static class LogHelper
    {
        public static void WriteLog(MsgInfo msg)
        {
            Console.Error.WriteLine("{0:O} {1} {2} {3}", DateTime.Now, msg.ErrLevel, msg.Caption, msg.Content);
        }
    }
}
