// Stand-in for the maker's log manager: appends time-stamped lines to <folder>/<name>.log.
using System;
using System.IO;

namespace PeltezaLogManager
{
    public enum LogTypes
    {
        EINFO = 0,
        LOG_VERBOSE_API_TRACE
    }

    public class CLogManagerOptions
    {
        static CLogManagerOptions ms_hInstance = new CLogManagerOptions();
        internal bool m_boLogEnabled;

        public static CLogManagerOptions getInstance()
        {
            return ms_hInstance;
        }

        public void setLogEnableStatus(bool f_boEnabled)
        {
            m_boLogEnabled = f_boEnabled;
        }
    }

    public class CLogManager : IDisposable
    {
        StreamWriter m_hWriter;

        public CLogManager(string f_hStrLogFolderPath, string f_hStrLogName)
        {
            Directory.CreateDirectory(f_hStrLogFolderPath);
            m_hWriter = new StreamWriter(Path.Combine(f_hStrLogFolderPath, f_hStrLogName + ".log"), true);
            m_hWriter.AutoFlush = true;
        }

        public void writeLog(LogTypes f_eLogType, string f_hStrText)
        {
            lock (this)
            {
                if (null != m_hWriter && CLogManagerOptions.getInstance().m_boLogEnabled)
                {
                    m_hWriter.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, f_eLogType, f_hStrText);
                }
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (null != m_hWriter)
                {
                    m_hWriter.Dispose();
                }
                m_hWriter = null;
            }
        }
    }
}
