// Stand-in for the maker's XRite utility and localization libraries and its PercentComplete library.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using ATSIICore;
using Npgsql;

namespace XRite.Localization
{
    public abstract class ResourceBundle
    {
        private ResourceManager m_resourceManager;

        protected abstract string GetResXStringLocation();

        public string GetString(string key)
        {
            if (m_resourceManager == null)
            {
                m_resourceManager = new ResourceManager(GetResXStringLocation(), GetType().Assembly);
            }
            return m_resourceManager.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }
    }
}

namespace XRite.Utility
{
    public delegate void GenericEventHandler();

    public class CommandLineParser
    {
        private readonly string[] m_args;

        public CommandLineParser(string[] args)
        {
            m_args = args;
        }

        public bool DisplaySplashScreen()
        {
            return IndexOf("-nosplash") < 0;
        }

        public bool DisplayAUINagScreen()
        {
            return IndexOf("-noaui") < 0;
        }

        public string GetPassword()
        {
            int index = IndexOf("-password");
            return index >= 0 && index + 1 < m_args.Length ? m_args[index + 1] : null;
        }

        private int IndexOf(string option)
        {
            return Array.FindIndex(m_args, arg => string.Equals(arg, option, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace XRite.Utility.Reporting
{
    public interface IReport
    {
        string GetName();
        void ShowReport();
    }
}

namespace XRite.Utility.Logging
{
    public static class ATSIIScanLogger
    {
        private static StreamWriter s_log;
        private static bool s_turnedOff;

        public static void LogEvent(string text)
        {
            lock (typeof(ATSIIScanLogger))
            {
                if (s_turnedOff)
                {
                    return;
                }
                if (s_log == null)
                {
                    s_log = new StreamWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ATSIIScan.log"), true) { AutoFlush = true };
                }
                s_log.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, text);
            }
        }

        public static void TurnOffLogger()
        {
            lock (typeof(ATSIIScanLogger))
            {
                s_turnedOff = true;
                if (s_log != null)
                {
                    s_log.Dispose();
                }
            }
        }
    }
}

namespace XRite.Utility.Diagnostics
{
    public static class UniqueAppEnforcer
    {
        // Named mutexes are per process under Mono: the running instance's id is kept in a file instead.
        public static void BringOtherToFrontAndExitIfNotUnique()
        {
            int currentId = Process.GetCurrentProcess().Id;
            string pidFile = Path.Combine(Path.GetTempPath(), Assembly.GetEntryAssembly().GetName().Name + ".pid");
            int pid;
            if (File.Exists(pidFile) && int.TryParse(File.ReadAllText(pidFile), out pid) && pid != currentId)
            {
                try
                {
                    Process.GetProcessById(pid);
                    Environment.Exit(0);
                }
                catch (ArgumentException)
                {
                    // That instance has ended.
                }
            }
            File.WriteAllText(pidFile, currentId.ToString(CultureInfo.InvariantCulture));
            AppDomain.CurrentDomain.ProcessExit += delegate { File.Delete(pidFile); };
        }
    }
}

namespace XRite.Utility.IniFile
{
    public class INIFileFactory
    {
        private readonly FileLocationHelper m_fileHelper;

        public INIFileFactory(FileLocationHelper fileHelper)
        {
            m_fileHelper = fileHelper;
        }

        internal string ReadValue(string fileName, string section, string key)
        {
            string currentSection = null;
            foreach (string line in File.ReadAllLines(Path.Combine(m_fileHelper.IniFolder, fileName)))
            {
                string text = line.Trim();
                int equals = text.IndexOf('=');
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    currentSection = text.Substring(1, text.Length - 2).Trim();
                }
                else if (equals > 0 && string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase)
                         && string.Equals(text.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return text.Substring(equals + 1).Trim();
                }
            }
            return null;
        }
    }

    public class ATS2IniFile
    {
        private readonly INIFileFactory m_iniFileFactory;

        public ATS2IniFile(INIFileFactory iniFileFactory)
        {
            m_iniFileFactory = iniFileFactory;
        }

        internal string ReadValue(string section, string key)
        {
            return m_iniFileFactory.ReadValue("ATS2.ini", section, key);
        }
    }
}

namespace XRite.Utility.DB
{
    public class DBMasterDataSource
    {
        private readonly string m_masterConnectionString;

        public DBMasterDataSource(NpgsqlConnection connection)
        {
            // PostgreSQL's "postgres" database plays the part of SQL Server's master database.
            m_masterConnectionString = new NpgsqlConnectionStringBuilder(connection.ConnectionString) { Database = "postgres" }.ConnectionString;
        }

        internal string[] GetDatabaseNames()
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(m_masterConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand("SELECT datname FROM pg_database WHERE NOT datistemplate ORDER BY datname", connection))
            {
                connection.Open();
                System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        names.Add(reader.GetString(0));
                    }
                }
                return names.ToArray();
            }
        }
    }
}

namespace XRite.Utility.Database
{
    // Stands in for SQL Server's management objects (backup and restore); nothing of it is called.
    public class SMOServer
    {
        public SMOServer(PercentComplete.PercentCompleteModel percentCompleteModel)
        {
        }
    }
}

namespace PercentComplete
{
    public class PercentCompleteModel
    {
    }
}
