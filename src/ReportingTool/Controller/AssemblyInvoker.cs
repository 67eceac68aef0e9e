/*
 * Finds the single type in a report DLL that implements IReport and later creates that type and
 * calls one of its methods by name through reflection. IsValidAssembly loads the file, walks all
 * of its types and stores the chosen type in a field. AssemblyClassType exposes that field, and
 * InvokeMethodInAssembly reuses it, so each call sees the type from the most recent validation.
 * InvokeMethodInAssembly runs the validation itself before it invokes anything.
 */
using System;
using System.Globalization;
using System.Reflection;
using XRite.Utility.Reporting;

namespace ReportingTool
{
    public class AssemblyInvoker
    {
        /// <summary>
        /// Set by IsValidAssembly to the accepted type, and cleared to null when a second match is
        /// found.
        /// </summary>
        Type m_assemblyClassType;

        public virtual bool IsValidAssembly(string reportAssemblyPath, bool isAppDensityOnly)
        {
            if (reportAssemblyPath == null)
            {
                throw new ArgumentNullException("reportAssemblyPath");
            }

            bool assemblyValid = false;
            AppDomain temporaryDomain = AppDomain.CreateDomain("IsValidAssembly");

            Type[] arrType = Assembly.LoadFile(reportAssemblyPath).GetTypes();
            foreach (Type oClassType in arrType)
            {
                // The interface is looked up by name only. The check below keeps it only if it is
                // the IReport type referenced here, so a same-named interface from another
                // assembly does not count.
                Type ownInterface = oClassType.GetInterface("IReport");
                if (ownInterface != null)
                {
                    if (ownInterface == typeof(IReport))
                    {
                        // If a match is already held, this one clears it and marks the file
                        // invalid, so a DLL with two report types is rejected.
                        if (assemblyValid)
                        {
                            m_assemblyClassType = null;
                            assemblyValid = false;
                        }
                        else 
                        {
                            // In density-only mode, a type whose name starts with "G7" ends the
                            // scan, and the result stays at whatever was found before it (false if
                            // nothing was found yet).
                            if ((isAppDensityOnly) && (oClassType.Name.StartsWith("G7")))
                                break;

                            m_assemblyClassType = oClassType;
                            assemblyValid = true;
                        }
                    }
                }
            }
            AppDomain.Unload(temporaryDomain);

            return assemblyValid;
        }

        public virtual Type AssemblyClassType
        {
            get { return m_assemblyClassType; }
        }
        /// <summary>
        /// Validates again without the density-only filter, creates the type through its
        /// parameterless constructor, finds the public method by name and invokes it with the given
        /// arguments, returning the method's result.
        /// </summary>
        public virtual object InvokeMethodInAssembly(string strReport, string strMethodToInvoke, object[] oArrParams)
        {
            if (IsValidAssembly(strReport, false))
            {
                XRite.Utility.Logging.ATSIIScanLogger.LogEvent(string.Format(CultureInfo.CurrentCulture, "Invoking method {0}", strMethodToInvoke));

                object oInstance = Activator.CreateInstance(m_assemblyClassType);
                MethodInfo controlledMethod = m_assemblyClassType.GetMethod(strMethodToInvoke);
                return controlledMethod.Invoke(oInstance, oArrParams);
            }
            else
            {
                // The message text is looked up in the tool's resource bundle.
                throw new ArgumentException(ResourceBundleReportingTool.GetResourceBundleReportingTool().GetString("Assembly is either invalid or it does not support the method"));
            }
        }
    }
}
