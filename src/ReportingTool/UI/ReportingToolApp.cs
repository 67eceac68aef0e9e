/*
 * Runs the whole lifetime of the reporting tool from its constructor. It enforces a single
 * instance, works out the application type and configuration, loads culture settings, and may show
 * a splash screen. It then lets ApplicationLoader perform the load step, builds the form, model,
 * database selection and controller, and runs the message loop until the form closes. Any
 * exception is shown as a critical error, and the logger is switched off on every exit path.
 */
using System;
using System.Windows.Forms;

using ReportingTool.UI;
using ReportingTool.Data;

using ATSIICore;
using ATSIICore.Icons;
using ATSIICore.Database;
using ATSIICore.Database.Selection;

using GenericGUI;

using XRite.UI;
using XRite.UI.Scalable.Form;
using XRite.Utility;
using XRite.Utility.DB;
using XRite.Utility.Database;
using XRite.Utility.IniFile;
using XRite.Utility.Logging;
using XRite.Utility.Diagnostics;

namespace ReportingTool
{
    public class ReportingToolApp
    {
        readonly ApplicationLoader m_appLoader;
        const string AppName = "Reporting Tool";

        public ReportingToolApp(CommandLineParser commandLineParser)
        {
            try
            {
                // If another instance is already running, it is brought to the front and this one
                // exits.
                UniqueAppEnforcer.BringOtherToFrontAndExitIfNotUnique();
                EApplicationType appType = new ApplicationTypeModel().ApplicationType;
                AUIUtility auiUtility = new AUIUtility(new BelreroApplicationLevel(), appType);
                bool isBelrero = auiUtility.IsBelreroApplication();
                IConfigurationSettings configSettings = ConfigurationSettingsFactory.GetConfigurationSettings(appType);
                // These flags pick where the INI and other files are looked up.
                FileLocationHelper fileHelper = new FileLocationHelper(isBelrero, ApplicationLoader.IsCapricorn(appType), configSettings.IsDensityOnly());
                INIFileFactory iniFileFactory = new INIFileFactory(fileHelper);
                ATS2IniFile ats2IniFileTmp = new ATS2IniFile(iniFileFactory);

                IconFactory iconFactory = new IconFactory();
                // Culture settings are loaded before the splash screen and main form are created.
                ATSIIAppsHelper.LoadCultureSettings(ats2IniFileTmp);
                DlgSplashScreen splashScreen = new DlgSplashScreen();
                splashScreen.Icon = iconFactory.GetReportingToolIcon();

                // The splash screen appears only when the command line asks for it.
                if (commandLineParser.DisplaySplashScreen())
                {
                    splashScreen.ShowSplashScreen(new SplashScreenSettings(auiUtility.IsBelreroApplication(),
                                                            ApplicationLoader.IsCapricorn(appType),
                                                            configSettings.IsDensityOnly()));
                }

                m_appLoader = new ApplicationLoader(AppName, iniFileFactory, ats2IniFileTmp, fileHelper);
                // The loader holds the splash as its current form until the main form replaces it
                // below.
                m_appLoader.SetForm(splashScreen);

                // When loading fails, the constructor returns without creating the main form; the
                // finally block still turns off the logger.
                if (!m_appLoader.Load(this.GetType(),
                                      commandLineParser.DisplayAUINagScreen(),
                                      commandLineParser.GetPassword(),
                                      splashScreen,
                                      auiUtility.IsBelreroApplication(),
                                      false,
                                      appType)) return;

                FrmReportingTool frmReportingTool = new FrmReportingTool();
                frmReportingTool.Icon = iconFactory.GetReportingToolIcon();
                m_appLoader.SetForm(frmReportingTool);
                frmReportingTool.SetAboutBox(ATSIIAppsHelper.CreateAboutBox(this.GetType(), ApplicationOptions.ApplicationType)); 

                // Reports is resolved under the current working directory.
                string strReportDirectory = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Reports");

                ModelReportingTool modelReportingTemp = new ModelReportingTool(strReportDirectory, new DatabaseConnectionChangerFactory(), configSettings);
                // The restorer gets a master data source on the shared connection, an SMO server
                // with progress reporting, the connection string for this application type, the
                // "ATSII" name and this machine's name. The builder also gets the loader's Shower.
                DatabaseSelectionBuilder selector = new DatabaseSelectionBuilder(new DatabaseRestorer(new DBMasterDataSource(DataBaseConnectionSingleton.GetSqlConnection()),
                                                                                                       new SMOServer(new PercentComplete.PercentCompleteModel()),
                                                                                                       ATSIIAppsHelper.GetDatabaseConnectionString(iniFileFactory, ApplicationLoader.IsCapricorn(appType)),
                                                                                                       "ATSII",
                                                                                                       System.Environment.MachineName),
                                                                                                       m_appLoader.Shower);


                // The controller is not kept in a variable; the event handlers it attaches to the
                // form hold it for as long as the form exists.
                new ControllerReportingTool(frmReportingTool, modelReportingTemp, new DatabaseSelectionLauncher(selector), m_appLoader.Shower);
                splashScreen.CloseSplashScreen();
                // Blocks until the main form closes.
                Application.Run(frmReportingTool);
            }
            catch (Exception e)
            {
                // The static Shower is used because m_appLoader may not exist yet when the failure
                // happens.
                Shower.PopupErrorMessageBox(ResourceBundleReportingTool.GetResourceBundleReportingTool().GetString("Reporting tool critical error.") +
                    "\r\n" + ResourceBundleReportingTool.GetResourceBundleReportingTool().GetString("The application will now exit.") + "\r\n" + e.Message, e);
            }
            finally
            {
                ATSIIScanLogger.TurnOffLogger();
            }
        }

        //string [] contains strings from command line
        [STAThread]
        static public void Main(string[] strArgs)
        {
            // All the work happens in the constructor, which returns after the main form closes or
            // startup stops.
            new ReportingToolApp(new CommandLineParser(strArgs));
        }
    }
}
