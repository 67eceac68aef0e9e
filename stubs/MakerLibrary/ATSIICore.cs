// Stand-in for the maker's ATSIICore library: application loading, settings, database connection,
// database selection, help and icons. SQL Server is replaced by PostgreSQL through Npgsql.
using System;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ATSIICore.Database;
using GenericGUI;
using Npgsql;
using XRite.Help.UI;
using XRite.UI;
using XRite.Utility.DB;
using XRite.Utility.Database;
using XRite.Utility.IniFile;

namespace ATSIICore
{
    public enum EApplicationType
    {
        ATSII,
        Capricorn
    }

    public class ApplicationTypeModel
    {
        public EApplicationType ApplicationType
        {
            get { return (EApplicationType)Enum.Parse(typeof(EApplicationType), ConfigurationManager.AppSettings["ApplicationType"]); }
        }
    }

    public class BelreroApplicationLevel
    {
    }

    // The maker's application-level (licensing) service can't be had: this stand-in always answers no.
    public class AUIUtility
    {
        public AUIUtility(BelreroApplicationLevel applicationLevel, EApplicationType applicationType)
        {
        }

        public bool IsBelreroApplication()
        {
            return false;
        }
    }

    public interface IConfigurationSettings
    {
        bool IsG7Enabled();
        bool IsISOEnabled();
        bool IsDensityOnly();
    }

    public static class ConfigurationSettingsFactory
    {
        public static IConfigurationSettings GetConfigurationSettings(EApplicationType applicationType)
        {
            return new AppConfigurationSettings();
        }

        private class AppConfigurationSettings : IConfigurationSettings
        {
            public bool IsG7Enabled() { return IsSet("G7Enabled"); }
            public bool IsISOEnabled() { return IsSet("ISOEnabled"); }
            public bool IsDensityOnly() { return IsSet("DensityOnly"); }

            private static bool IsSet(string key)
            {
                return bool.TrueString.Equals(ConfigurationManager.AppSettings[key], StringComparison.OrdinalIgnoreCase);
            }
        }
    }

    public class FileLocationHelper
    {
        public FileLocationHelper(bool isBelrero, bool isCapricorn, bool isDensityOnly)
        {
        }

        internal string IniFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
    }

    public static class ApplicationOptions
    {
        private static bool s_densityOnly;

        public static EApplicationType ApplicationType { get; set; }

        public static bool IsDensityOnly()
        {
            return s_densityOnly;
        }

        public static void SetDensityOnly(bool densityOnly)
        {
            s_densityOnly = densityOnly;
        }
    }

    public class ApplicationLoader
    {
        private readonly INIFileFactory m_iniFileFactory;
        private readonly ShowerWaitDialog m_shower = new ShowerWaitDialog();

        public ApplicationLoader(string appName, INIFileFactory iniFileFactory, ATS2IniFile ats2IniFile, FileLocationHelper fileHelper)
        {
            m_iniFileFactory = iniFileFactory;
        }

        public ShowerWaitDialog Shower
        {
            get { return m_shower; }
        }

        public static bool IsCapricorn(EApplicationType applicationType)
        {
            return applicationType == EApplicationType.Capricorn;
        }

        public void SetForm(Form form)
        {
            m_shower.Owner = form;
        }

        // The nag screen and the password belong to the maker's AUI and sign-in services, which are not rebuilt.
        public bool Load(Type type, bool displayAUINagScreen, string password, DlgSplashScreen splashScreen, bool isBelrero, bool unused, EApplicationType applicationType)
        {
            ApplicationOptions.ApplicationType = applicationType;
            ApplicationOptions.SetDensityOnly(ConfigurationSettingsFactory.GetConfigurationSettings(applicationType).IsDensityOnly());
            try
            {
                DataBaseConnectionSingleton.Open(ATSIIAppsHelper.GetDatabaseConnectionString(m_iniFileFactory, IsCapricorn(applicationType)));
                return true;
            }
            catch (Exception e)
            {
                splashScreen.CloseSplashScreen();
                SetForm(null);
                m_shower.PopupErrorMessageBox(e);
                return false;
            }
        }
    }

    public static class ATSIIAppsHelper
    {
        public static NpgsqlConnection GetSqlConnection()
        {
            return DataBaseConnectionSingleton.GetSqlConnection();
        }

        public static void LoadCultureSettings(ATS2IniFile ats2IniFile)
        {
            CultureInfo culture = new CultureInfo(ats2IniFile.ReadValue("Settings", "Culture"));
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        public static string GetDatabaseConnectionString(INIFileFactory iniFileFactory, bool isCapricorn)
        {
            return iniFileFactory.ReadValue("ATS2.ini", isCapricorn ? "Capricorn" : "ATSII", "ConnectionString");
        }

        public static Form CreateAboutBox(Type type, EApplicationType applicationType)
        {
            AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(type.Assembly, typeof(AssemblyProductAttribute));
            Form aboutBox = new Form();
            aboutBox.Text = "About";
            aboutBox.FormBorderStyle = FormBorderStyle.FixedDialog;
            aboutBox.StartPosition = FormStartPosition.CenterParent;
            aboutBox.ClientSize = new Size(300, 100);
            aboutBox.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = string.Format(CultureInfo.CurrentCulture, "{0}\nVersion {1}\n{2}", product.Product, type.Assembly.GetName().Version, applicationType)
            });
            return aboutBox;
        }
    }

    public interface IDatabaseSelectionLauncher
    {
        string ChangeDatabaseSelection(IWin32Window owner);
    }
}

namespace ATSIICore.Icons
{
    public class IconFactory
    {
        // The maker's art is missing: a blank placeholder.
        public Icon GetReportingToolIcon()
        {
            using (Bitmap blank = new Bitmap(32, 32))
            {
                return Icon.FromHandle(blank.GetHicon());
            }
        }
    }
}

namespace ATSIICore.Database
{
    public static class DataBaseConnectionSingleton
    {
        private static NpgsqlConnection s_connection;

        public static NpgsqlConnection GetSqlConnection()
        {
            return s_connection;
        }

        // Opens a connection and makes it the program's one connection; the one before is kept where it fails.
        internal static void Open(string connectionString)
        {
            NpgsqlConnection connection = new NpgsqlConnection(connectionString);
            connection.Open();
            if (s_connection != null)
            {
                s_connection.Dispose();
            }
            s_connection = connection;
        }
    }

    public class DatabaseConnectionChangerFactory
    {
        public DatabaseConnectionChanger CreateDBUpdater()
        {
            return new DatabaseConnectionChanger();
        }
    }

    public class DatabaseConnectionChanger
    {
        public void InitDatabase(string databaseName)
        {
            DataBaseConnectionSingleton.Open(new NpgsqlConnectionStringBuilder(DataBaseConnectionSingleton.GetSqlConnection().ConnectionString) { Database = databaseName }.ConnectionString);
        }
    }
}

namespace ATSIICore.Database.Selection
{
    public class DatabaseRestorer
    {
        private readonly DBMasterDataSource m_masterDataSource;
        private readonly string m_baseName;

        public DatabaseRestorer(DBMasterDataSource masterDataSource, SMOServer smoServer, string connectionString, string baseName, string machineName)
        {
            m_masterDataSource = masterDataSource;
            m_baseName = baseName;
        }

        internal string[] GetDatabaseNames()
        {
            return Array.FindAll(m_masterDataSource.GetDatabaseNames(), name => name.StartsWith(m_baseName, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class DatabaseSelectionBuilder
    {
        private readonly DatabaseRestorer m_restorer;

        public DatabaseSelectionBuilder(DatabaseRestorer restorer, ShowerWaitDialog shower)
        {
            m_restorer = restorer;
        }

        internal Form Build(ListBox databases)
        {
            Form selection = new Form();
            selection.Text = "Select Database";
            selection.FormBorderStyle = FormBorderStyle.FixedDialog;
            selection.StartPosition = FormStartPosition.CenterParent;
            selection.ClientSize = new Size(300, 240);
            databases.SetBounds(10, 10, 280, 180);
            databases.Items.AddRange(m_restorer.GetDatabaseNames());
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(130, 205) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 205) };
            selection.Controls.AddRange(new Control[] { databases, ok, cancel });
            selection.AcceptButton = ok;
            selection.CancelButton = cancel;
            return selection;
        }
    }

    public class DatabaseSelectionLauncher : IDatabaseSelectionLauncher
    {
        private readonly DatabaseSelectionBuilder m_builder;

        public DatabaseSelectionLauncher(DatabaseSelectionBuilder builder)
        {
            m_builder = builder;
        }

        public string ChangeDatabaseSelection(IWin32Window owner)
        {
            ListBox databases = new ListBox();
            using (Form selection = m_builder.Build(databases))
            {
                return selection.ShowDialog(owner) == DialogResult.OK ? (string)databases.SelectedItem : null;
            }
        }
    }
}

namespace ATSIICore.Help
{
    public static class HelpHelper
    {
        public static HelpEvent CreateHelpEvent(Type type, Form owner, string file)
        {
            return new HelpEvent(owner, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", file));
        }
    }
}

namespace XRite.Help.UI
{
    public delegate void OnHelpEvent();

    public class HelpEvent
    {
        private readonly Form m_owner;
        private readonly string m_file;

        internal HelpEvent(Form owner, string file)
        {
            m_owner = owner;
            m_file = file;
        }

        public void DisplayHelpDialog()
        {
            string text = Regex.Replace(File.ReadAllText(m_file), "<[^>]*>", string.Empty);
            using (Form helpDialog = new Form())
            {
                helpDialog.Text = "Help";
                helpDialog.StartPosition = FormStartPosition.CenterParent;
                helpDialog.ClientSize = new Size(480, 360);
                helpDialog.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Lines = text.Trim().Split('\n') });
                helpDialog.ShowDialog(m_owner);
            }
        }
    }
}
