/*
 * Connects the reporting form to its model: on construction it checks and stores its
 * collaborators, fills the model's report list from the DLLs in the report directory, shows the
 * current database name and subscribes to the form's events. A report selection goes to
 * OnReportSelected, and a database-change request asks the selection launcher for a name. The
 * switch itself then runs as a long task behind a wait dialog. The form's database label changes
 * only when that task finishes without an exception.
 */
using System;
using System.Windows;
using System.IO;

using ReportingTool.UI;
using ReportingTool.Data;
using XRite.Utility;
using GenericGUI;
using ATSIICore;

namespace ReportingTool
{
    public partial class ControllerReportingTool
    {
        private FrmReportingTool m_frmReportingTool;
        private ModelReportingTool m_modelReportingTool;
        private ShowerWaitDialog m_shower;
        private AssemblyInvoker m_assemblyInvoker;
        private IDatabaseSelectionLauncher m_dbSelectionLauncher;

        /// <summary>
        /// Uses a new AssemblyInvoker, while the private overload below lets the caller supply one.
        /// </summary>
        public ControllerReportingTool(FrmReportingTool frmReportingTool, ModelReportingTool model, IDatabaseSelectionLauncher dbSelectionLauncher, ShowerWaitDialog shower)
        {
            InitController(frmReportingTool, model, dbSelectionLauncher, shower, new AssemblyInvoker());
        }

        private ControllerReportingTool(FrmReportingTool frmReportingTool, ModelReportingTool model, IDatabaseSelectionLauncher dbSelectionLauncher, ShowerWaitDialog shower, AssemblyInvoker assemblyInvoker)
        {
            InitController(frmReportingTool, model, dbSelectionLauncher, shower, assemblyInvoker);
        }

        /// <summary>
        /// The invoker must be stored before the four-argument InitController runs, because
        /// InitReports there uses it.
        /// </summary>
        void InitController(FrmReportingTool frmReportingTool, ModelReportingTool model, IDatabaseSelectionLauncher dbSelectionLauncher, ShowerWaitDialog shower, AssemblyInvoker assemblyInvoker)
        {
            if (assemblyInvoker == null)
            {
                throw new ArgumentNullException("assemblyInvoker");
            }

            m_assemblyInvoker = assemblyInvoker;
            InitController(frmReportingTool, model, dbSelectionLauncher, shower);
        }

        /// <summary>
        /// dbSelectionLauncher is stored without a null check and is used only when the
        /// change-database event fires.
        /// </summary>
        void InitController(FrmReportingTool frmReportingTool, ModelReportingTool model, IDatabaseSelectionLauncher dbSelectionLauncher, ShowerWaitDialog shower)
        {
            if (frmReportingTool == null)
            {
                throw new ArgumentNullException("frmReportingTool");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            if (shower == null)
            {
                throw new ArgumentNullException("shower");
            }

            m_frmReportingTool = frmReportingTool;
            m_modelReportingTool = model;
            m_shower = shower;
            m_dbSelectionLauncher = dbSelectionLauncher;
            // InitReports runs before any handler is attached, and it throws if the report
            // directory is missing, so construction fails in that case.
            InitReports();
            InitDialog();
            AddEventHandler();
        }

        void InitDialog()
        {
            m_frmReportingTool.DatabaseConnectionName = m_modelReportingTool.GetDBConnectionName();
        }

        void AddEventHandler()
        {
            m_frmReportingTool.eListBoxItemSelectedDelegate += new FrmReportingTool.ListBoxItemSelectedDelegate(OnReportSelected);
            m_frmReportingTool.AddChangeDatabaseEventHandler(OnDatabaseChange);
        }
        /// <summary>
        /// Checks each *.dll in the report directory with the invoker, passing the density-only
        /// option, and adds every accepted file's path and type to the model. If nothing was added,
        /// the user sees a message and the form's list is not filled. Calling it again on the same
        /// model re-adds the same paths, which the model's Hashtable.Add rejects as duplicate keys.
        /// </summary>
        public void InitReports()
        {
            DirectoryInfo diTemp = new DirectoryInfo(m_modelReportingTool.ReportDirectory);
            if (diTemp.Exists)
            {
                FileInfo[] arrofFileInfoTemp = diTemp.GetFiles("*.dll");
                foreach (FileInfo fiTemp in arrofFileInfoTemp)
                {
                    string strReport = GetReportNameWithPath(fiTemp.Name);
                    if (m_assemblyInvoker.IsValidAssembly(strReport, ApplicationOptions.IsDensityOnly()))
                    {
                        // AssemblyClassType must be read straight after IsValidAssembly, because
                        // the invoker keeps only the latest result.
                        m_modelReportingTool.AddAssemblyInfo(strReport, m_assemblyInvoker.AssemblyClassType);
                    }
                }
                if (m_modelReportingTool.Reports.Count < 1)
                {
                    m_shower.PopupMessageBox(ResourceBundleReportingTool.GetResourceBundleReportingTool().GetString("No valid report files found"));
                }
                else
                {
                    m_frmReportingTool.InitReports(m_modelReportingTool.Reports);
                }
            }
            else
            {
                throw new ApplicationException(string.Format(ResourceBundleReportingTool.GetResourceBundleReportingTool().GetString("Directory {0} not found"), m_modelReportingTool.ReportDirectory));
            }
        }
        /// <summary>
        /// For example, directory C:\App\Reports and name Sales.dll give C:\App\Reports\Sales.dll.
        /// </summary>
        string GetReportNameWithPath(string strReport)
        {
            return Path.Combine(m_modelReportingTool.ReportDirectory, strReport);
        }
        void OnDatabaseChange()
        {
            string databaseName = m_dbSelectionLauncher.ChangeDatabaseSelection(m_frmReportingTool);
            // The button is deselected whether or not a name came back.
            m_frmReportingTool.SelectChangeDatabaseButton = false;

            // A null name skips the change entirely.
            if (databaseName != null)
            {
                ChangeDatabaseLongTask task = new ChangeDatabaseLongTask(m_modelReportingTool, databaseName);

                try
                {
                    // The label is updated only if the task completes; any exception is shown as
                    // an error popup instead.
                    m_shower.ShowWaitDialog(task, this, ResourceBundleReportingTool.GetResourceBundleReportingTool().GetString("UPDATING DATABASE"));

                    m_frmReportingTool.DatabaseConnectionName = databaseName;
                }
                catch (Exception e)
                {
                    m_shower.PopupErrorMessageBox(e);
                }
            }
        }

        /// <summary>
        /// Wraps the model's database switch so the wait dialog can run it. The object argument to
        /// DoTask is ignored.
        /// </summary>
        private class ChangeDatabaseLongTask : ILongTask
        {
            private ModelReportingTool m_modelReportingTool;
            private string m_strDatabaseName;

            public ChangeDatabaseLongTask(ModelReportingTool model, string strDatabaseName)
            {
                m_modelReportingTool = model;
                m_strDatabaseName = strDatabaseName;
            }

            public void DoTask(object obj)
            {
                m_modelReportingTool.ChangeDatabaseConnection(m_strDatabaseName);
            }
        }
    }
}
