using System.IO;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace EvnoRo.GrammarChecking.MSWord
{
    /// <summary>
    /// Sets up log4net once, to a file in the temporary folder
    /// </summary>
    public static class Logger
    {
        private static bool m_IsSetup;

        public static void Setup()
        {
            lock (typeof(Logger))
            {
                if (m_IsSetup)
                {
                    return;
                }
                m_IsSetup = true;
                PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
                layout.ActivateOptions();
                FileAppender appender = new FileAppender
                {
                    File = Path.Combine(Path.GetTempPath(), "EvnoRo.GrammarChecking.MSWord.log"),
                    AppendToFile = true,
                    Layout = layout,
                    LockingModel = new FileAppender.MinimalLock()
                };
                appender.ActivateOptions();
                BasicConfigurator.Configure(appender);
            }
        }
    }
}
