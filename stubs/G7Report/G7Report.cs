// Stand-in for the maker's G7 report plug-in: a plain window naming the database it reports on.
using System.Windows.Forms;
using ATSIICore;
using XRite.Utility.Reporting;

namespace Reports
{
    public class G7Report : IReport
    {
        public string GetName()
        {
            return "G7 Report";
        }

        public void ShowReport()
        {
            Form report = new Form { Text = GetName() };
            report.Controls.Add(new Label { Dock = DockStyle.Fill, Text = "Database: " + ATSIIAppsHelper.GetSqlConnection().Database });
            report.Show();
        }
    }
}
