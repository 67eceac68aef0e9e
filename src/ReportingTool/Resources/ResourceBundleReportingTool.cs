/*
 * Supplies localized strings for the reporting tool from the ReportingTool.ReportingToolStrings
 * resource through a single, lazily created shared instance.
 */
using XRite.Localization;

namespace ReportingTool
{
	
	public class ResourceBundleReportingTool : ResourceBundle
	{
		private static ResourceBundleReportingTool m_resourceBundle;
		private const string RESX_LOCATION = "ReportingTool.ReportingToolStrings";

        public ResourceBundleReportingTool()
        {
         }		
		
		/// <summary>
		/// Creates the instance on first use, without locking.
		/// </summary>
		internal static ResourceBundle GetResourceBundleReportingTool()
		{
			if (m_resourceBundle == null)
			{
				m_resourceBundle = new ResourceBundleReportingTool();
			}
			return m_resourceBundle;
		}
		protected override string GetResXStringLocation()
		{
			return RESX_LOCATION;
		}      
	}
}
