/*
 * Handles a click on a report button: the model maps the clicked control's text to an assembly
 * name, and that assembly's ShowReport is invoked; any exception goes to an error box.
 */
using System;
using System.Windows.Forms;

namespace ReportingTool
{
    public partial class ControllerReportingTool
    {
        void OnReportSelected(object sender, EventArgs e)
        {
            try
            {
                string strAssembly = m_modelReportingTool.GetAssemblyNameFromReportName(((Control)sender).Text);
                m_assemblyInvoker.InvokeMethodInAssembly(strAssembly, "ShowReport", null);
            }
            catch (Exception ex)
            {
                m_shower.PopupErrorMessageBox(ex);
            }
        }
    }
}
