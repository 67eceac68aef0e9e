/*
 * End-to-end xUnit tests of the reporting tool's form, model and controller on a real database.
 * The constructor opens the program's connection through ApplicationLoader and makes a random temp
 * folder. Start copies chosen report DLLs into that folder and wires a controller to the form with
 * fake settings, a scripted launcher and a recording shower. Dispose closes all open forms and
 * deletes the folder. Parallel runs are off; the connection and ApplicationOptions are static
 * state shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ATSIICore;
using ATSIICore.Database;
using GenericGUI;
using ReportingTool;
using ReportingTool.Data;
using ReportingTool.UI;
using XRite.UI;
using XRite.Utility.IniFile;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ReportingToolTests : IDisposable
{
    /// <summary>
    /// Random, so each test's DLLs get a folder of their own.
    /// </summary>
    readonly string m_reportDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly RecordingShower m_shower = new RecordingShower();
    readonly Launcher m_launcher = new Launcher();
    readonly FrmReportingTool m_form = new FrmReportingTool();

    public ReportingToolTests()
    {
        // The loader opens the program's connection from ATS2.ini, as ReportingToolApp has it do.
        FileLocationHelper fileHelper = new FileLocationHelper(false, false, false);
        INIFileFactory iniFileFactory = new INIFileFactory(fileHelper);
        // Load returns false when the ATSII connection in ATS2.ini can't be opened, so every test
        // fails here without that database; the tests expect it to be named ATSII.
        Assert.True(new ApplicationLoader("Reporting Tool", iniFileFactory, new ATS2IniFile(iniFileFactory), fileHelper)
            .Load(GetType(), false, null, new DlgSplashScreen(), false, false, EApplicationType.ATSII));
        Directory.CreateDirectory(m_reportDirectory);
    }

    public void Dispose()
    {
        // Copied first, since closing a form removes it from Application.OpenForms mid-loop.
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
        {
            form.Close();
        }
        // Static and set by the Theory, so it is reset lest it leak into the next test.
        ApplicationOptions.SetDensityOnly(false);
        // The empty-folder test deletes the folder itself.
        if (Directory.Exists(m_reportDirectory))
        {
            Directory.Delete(m_reportDirectory, true);
        }
    }

    ModelReportingTool Start(bool g7Enabled, bool isoEnabled, params string[] files)
    {
        foreach (string file in files)
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(m_reportDirectory, file));
        }
        ModelReportingTool model = new ModelReportingTool(m_reportDirectory, new DatabaseConnectionChangerFactory(), new Settings { G7 = g7Enabled, ISO = isoEnabled });
        new ControllerReportingTool(m_form, model, m_launcher, m_shower);
        m_form.Show();
        return model;
    }

    static Control Find(Control parent, string text)
    {
        // Depth first: a matching child is returned, else its children are searched; the first hit
        // wins and null means none. The form itself is never compared.
        return parent.Controls.Cast<Control>().Select(c => c.Text == text ? c : Find(c, text)).FirstOrDefault(c => c != null);
    }

    static void Click(Control parent, string text)
    {
        ((Button)Find(parent, text)).PerformClick();
    }

    /// <summary>
    /// open() blocks in ShowDialog, whose message loop raises Application.Idle. There the handler
    /// joins the Text of the modal form's direct controls with newlines and closes the form, so
    /// open() returns.
    /// </summary>
    static string TextOfDialogOpenedBy(Action open)
    {
        string text = null;
        // Declared first so the delegate can unsubscribe itself.
        EventHandler closeDialog = null;
        closeDialog = delegate
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal);
            if (dialog != null)
            {
                Application.Idle -= closeDialog;
                text = string.Join("\n", dialog.Controls.Cast<Control>().Select(control => control.Text));
                dialog.Close();
            }
        };
        Application.Idle += closeDialog;
        open();
        return text;
    }

    [Fact]
    public void StartListsBothReportsAndTheDatabaseName()
    {
        Start(true, true, "G7Report.dll", "ISOReport.dll");

        Assert.NotNull(Find(m_form, "G7 Report"));
        Assert.NotNull(Find(m_form, "ISO Report"));
        Assert.NotNull(Find(m_form, "ATSII"));
        Assert.Empty(m_shower.Messages);
    }

    [Fact]
    public void ClickingAReportOpensItsWindow()
    {
        Start(true, true, "G7Report.dll", "ISOReport.dll");

        Click(m_form, "G7 Report");

        Form report = Application.OpenForms.Cast<Form>().Single(form => form.Text == "G7 Report");
        Assert.NotNull(Find(report, "Database: ATSII"));
        Assert.Contains("Invoking method ShowReport", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ATSIIScan.log")));
    }

    /// <summary>
    /// Row one lists both reports, and density-only drops G7 even when it is enabled. Disabling one
    /// report leaves the other. xunit.assert.dll is copied every time but never listed, as it has
    /// no report class.
    /// </summary>
    [Theory]
    [InlineData(false, true, true, "G7 Report,ISO Report")]
    [InlineData(true, true, true, "ISO Report")]
    [InlineData(false, false, true, "ISO Report")]
    [InlineData(false, true, false, "G7 Report")]
    public void ListsOneReportPerValidDllAsTheSettingsAllow(bool densityOnly, bool g7Enabled, bool isoEnabled, string expected)
    {
        ApplicationOptions.SetDensityOnly(densityOnly);

        ModelReportingTool model = Start(g7Enabled, isoEnabled, "G7Report.dll", "ISOReport.dll", "xunit.assert.dll");

        // Sorted, so the folder's listing order doesn't matter.
        Assert.Equal(expected, string.Join(",", model.Reports.Cast<string>().OrderBy(name => name)));
    }

    [Fact]
    public void AnEmptyFolderGivesAMessageAndAMissingOneThrows()
    {
        Assert.Empty(Start(true, true).Reports);
        Assert.Equal(new[] { "No valid report files found" }, m_shower.Messages);

        Directory.Delete(m_reportDirectory);
        Exception e = Assert.Throws<ApplicationException>(() => Start(true, true));
        Assert.Equal("Directory " + m_reportDirectory + " not found", e.Message);
    }

    [Fact]
    public void RunningADllWithoutAReportClassFails()
    {
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xunit.assert.dll");

        Exception e = Assert.Throws<ArgumentException>(() => new AssemblyInvoker().InvokeMethodInAssembly(path, "ShowReport", null));
        Assert.Equal("Assembly is either invalid or it does not support the method", e.Message);
    }

    [Fact]
    public void ChangingTheDatabaseSwitchesTheConnectionThatReportsRead()
    {
        m_launcher.Name = "ATSII_Press2";
        Start(true, true, "G7Report.dll");

        Click(m_form, "Change Database");
        Click(m_form, "G7 Report");

        Assert.NotNull(Find(m_form, "ATSII_Press2"));
        // The only message is the wait dialog's text.
        Assert.Equal(new[] { "Updating database..." }, m_shower.Messages);
        Assert.NotNull(Find(Application.OpenForms.Cast<Form>().Single(form => form.Text == "G7 Report"), "Database: ATSII_Press2"));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("ATSII_Missing")]
    public void CancelOrADatabaseThatCannotBeOpenedLeavesTheDatabase(string chosen)
    {
        // null stands for Cancel: nothing changes and no message appears. ATSII_Missing fails to
        // open, giving the wait text and the error. DataBaseConnectionSingleton.Open opens the new
        // connection before dropping the old one, so ATSII stays current.
        m_launcher.Name = chosen;
        Start(true, true);
        // Start with no DLLs has already recorded "No valid report files found"; clearing it makes
        // the count cover only the change.
        m_shower.Messages.Clear();

        Click(m_form, "Change Database");

        Assert.NotNull(Find(m_form, "ATSII"));
        Assert.Equal("ATSII", ATSIIAppsHelper.GetSqlConnection().Database);
        Assert.Equal(chosen == null ? 0 : 2, m_shower.Messages.Count);
    }

    [Fact]
    public void HelpAboutAndClose()
    {
        Start(true, true, "G7Report.dll");
        m_form.SetAboutBox(ATSIIAppsHelper.CreateAboutBox(typeof(ReportingToolApp), ApplicationOptions.ApplicationType));

        Assert.Contains("Changing the database", TextOfDialogOpenedBy(() => Click(m_form, "Help")));
        Control title = Find(m_form, "Reporting Tool");
        // The title label can't be clicked publicly, so the protected OnClick is invoked by
        // reflection to raise Click and show the about box.
        Assert.Contains("Reporting Tool\nVersion 1.0.0.0\nATSII", TextOfDialogOpenedBy(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(title, new object[] { EventArgs.Empty })));

        Click(m_form, "Close");
        // Closing a form shown modelessly disposes it.
        Assert.True(m_form.IsDisposed);
    }

    class Settings : IConfigurationSettings
    {
        public bool G7, ISO;
        public bool IsG7Enabled() { return G7; }
        public bool IsISOEnabled() { return ISO; }
        public bool IsDensityOnly() { return false; }
    }

    /// <summary>
    /// Returns Name without a dialog; null plays Cancel, as DatabaseSelectionLauncher gives null
    /// when its dialog isn't confirmed.
    /// </summary>
    class Launcher : IDatabaseSelectionLauncher
    {
        public string Name;
        public string ChangeDatabaseSelection(IWin32Window owner) { return Name; }
    }

    /// <summary>
    /// Records texts instead of showing boxes that would block. ShowWaitDialog still runs the base,
    /// so the task runs on a pool thread and its exception is rethrown.
    /// </summary>
    class RecordingShower : ShowerWaitDialog
    {
        public readonly List<string> Messages = new List<string>();
        public override void PopupMessageBox(string text) { Messages.Add(text); }
        public override void PopupErrorMessageBox(Exception e) { Messages.Add(e.Message); }

        public override void ShowWaitDialog(ILongTask task, object obj, string text)
        {
            Messages.Add(text);
            base.ShowWaitDialog(task, obj, text);
        }
    }
}
