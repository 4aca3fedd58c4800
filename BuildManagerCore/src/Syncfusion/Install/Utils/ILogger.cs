/*
 * Declares logging of plain or formatted messages, and closing the log.
 */
using System;

namespace Syncfusion.Install.Utils
{
    public interface ILogger
    {
        void LogMessage(String message);
        void LogMessage(string format, params object[] args);
        void Close();
    }
}
