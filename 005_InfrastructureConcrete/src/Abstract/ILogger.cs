/*
 * Logging contract with informational text or exception entries and fatal exception entries.
 */
using System;

namespace Infrastructure.Abstract
{
    /// <summary>
    /// 日志
    /// </summary>
    public interface ILogger
    {
        void Info(string message);

        void Info(Exception exception);

        void Fatal(Exception exception);
    }
}
