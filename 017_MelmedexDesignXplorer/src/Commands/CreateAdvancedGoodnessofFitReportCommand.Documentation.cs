using System.CodeDom.Compiler;

using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    public partial class CreateAdvancedGoodnessofFitReportCommand
    {
        /// <summary>
        /// <para> For the standard response surface only (Full second order Polynomials), creates an Advanced Goodness of Fit report for any direct output parameter.
        /// </para>
        /// </summary>
        /// <example>
        /// <para>
        /// The following example shows how to create an Advanced Goodness of Fit report. 
        /// </para>
        /// <code>
        ///     container = system1.GetContainer(ComponentName="Response Surface")
        ///     model = container.GetModel()
        ///     gof1 = model.GetGoodnessOfFit(Name="GoodnessOfFit")
        ///     outputParameter1 = model.GetParameter(Name="P4")
        ///     report1 = gof1.CreateAdvancedReport(Parameter=outputParameter1)
        /// </code>
        /// </example>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n" +
                       " For the standard response surface only (Full second order Polynomials), creates an Advanced Goodness of Fit report for any direct output parameter.\r\n" +
                       " </summary>\r\n" +
                       " <example>\r\n" +
                       " <para>\r\n" +
                       " The following example shows how to create an Advanced Goodness of Fit report. \r\n" +
                       " </para>\r\n" +
                       " <code>\r\n" +
                       "     container = system1.GetContainer(ComponentName=\"Response Surface\")\r\n" +
                       "     model = container.GetModel()\r\n" +
                       "     gof1 = model.GetGoodnessOfFit(Name=\"GoodnessOfFit\")\r\n" +
                       "     outputParameter1 = model.GetParameter(Name=\"P4\")\r\n" +
                       "     report1 = gof1.CreateAdvancedReport(Parameter=outputParameter1)\r\n" +
                       " </code>\r\n" +
                       " </example>";
            }
            else if (paramName == "GoodnessOfFit")
            {
                return "Parent GoodnessOfFit of the report.";
            }
            else if (paramName == "Parameter")
            {
                return "Parent Parameter of the report.";
            }
            else if (paramName == "PlainTextFormat")
            {
                return "Plain text formatting instead of HTML (default).";
            }
            else if (paramName == "Report")
            {
                return "A string which contains the generated Advanced Goodness of Fit report.";
            }
            return null;
        }
    }
}
