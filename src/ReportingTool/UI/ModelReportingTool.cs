/*
 * Keeps the reporting tool's state: the report directory, the list of report names offered to the
 * user, a map from report name to DLL path, and a map from DLL path to report type.
 * AddAssemblyInfo is the only way entries are added. It creates the report type to ask its name,
 * then filters that name against the configuration. Switching the database is passed to a
 * connection changer made by the factory, and the current database name is read from the shared
 * SQL connection.
 */
using System;
using System.Collections;
using ATSIICore;
using ATSIICore.Database;

namespace ReportingTool.Data
{
    public class ModelReportingTool
    {
        private DatabaseConnectionChanger m_dbConnectionChanger;
        private readonly IConfigurationSettings configurationSettings;
        /// <summary>
        /// This default applies only when the protected constructor is used; the public constructor
        /// replaces it.
        /// </summary>
        private string m_strReportDirectory = System.IO.Directory.GetCurrentDirectory() + @"\Reports";
        private ArrayList m_strArrReports = new ArrayList();
        private readonly Hashtable m_reportNameToAssemblyNameMap = new Hashtable();
        private readonly Hashtable m_assemblyNameToAssemblyTypeMap = new Hashtable();

        protected ModelReportingTool() { }

        public ModelReportingTool(string strReportDirectory, DatabaseConnectionChangerFactory databaseFactory, IConfigurationSettings configurationSettings)
        {
            if (strReportDirectory == null)
            {
                throw new ArgumentNullException("strReportDirectory");
            }

            m_strReportDirectory = strReportDirectory;
            this.configurationSettings = configurationSettings;
            m_dbConnectionChanger = databaseFactory.CreateDBUpdater();
        }

        /// <summary>
        /// The name must be one that AddAssemblyInfo added. The Hashtable indexer returns null for
        /// an unknown key.
        /// </summary>
        public virtual string GetAssemblyNameFromReportName(string strReportName)
        {
            return m_reportNameToAssemblyNameMap[strReportName].ToString();
        }
        public virtual string ReportDirectory
        {
            set { m_strReportDirectory = value; }
            get { return m_strReportDirectory; }
        }

        public virtual ArrayList Reports
        {
            set { m_strArrReports = value; }
            get { return m_strArrReports; }
        }

        public virtual void AddAssemblyInfo(string strAssemblyName, Type assemblyClassType)
        {
            // The path is recorded before filtering, so reports that are not allowed are still in
            // this map. Adding the same path twice throws ArgumentException.
            m_assemblyNameToAssemblyTypeMap.Add(strAssemblyName, assemblyClassType);

            // Calls the public GetName method on a new instance, created with the parameterless
            // constructor, and treats the result as a string.
            object reportName = assemblyClassType.GetMethod("GetName").Invoke(Activator.CreateInstance(assemblyClassType), null);
            if (ReportAllowed((String)reportName))
            {
                Reports.Add(reportName);
                // Report names must be unique: a repeated name throws here, after it has already
                // been appended to Reports.
                m_reportNameToAssemblyNameMap.Add(reportName, strAssemblyName);
            }
        }

        /// <summary>
        /// Only two exact, case-sensitive names are gated. "G7 Report" needs G7 enabled and "ISO
        /// Report" needs ISO enabled, and any other name is allowed.
        /// </summary>
        private bool ReportAllowed(string reportName)
        {
            if (reportName.Equals("G7 Report") && !configurationSettings.IsG7Enabled())
            {
                return false;
            }
            else if (reportName.Equals("ISO Report") && !configurationSettings.IsISOEnabled())
            {
                return false;
            }
            return true;
        }

        public virtual void ChangeDatabaseConnection(string strDatabaseName)
        {
            m_dbConnectionChanger.InitDatabase(strDatabaseName);
        }

        public virtual string GetDBConnectionName()
        {
            return ATSIIAppsHelper.GetSqlConnection().Database;
        }
    }
}
