using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ParameterManager.Queries;

namespace Melmedex.MSExcel.Queries
{
    /// <summary>
    /// Gets the Parameter entity associated with a published MSExcelRange entity. If the
    /// MSExcelRange is not published as a parameter, the method returns null.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can get the parameter associated with a range.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="XLS")
    ///     analysis1 = system1.GetContainer(ComponentName="Analysis")
    ///     setup1 = analysis1.GetExcelSetup()
    ///     file1 = setup1.GetFile()
    ///     range1 = file1.GetRange(Name="WB_Thickness")
    ///     parameter1 = range1.GetParameter()
    ///     write parameter1.Name
    /// </code>
    /// </example>
    [QueryAttribute("GetParameter", Namespace = "MSExcel", Exposure = ExposureLevel.Internal)]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.MSExcel.Core.Addin:Analysis", "MSExcelRange", "GetParameter")]
    public class GetParameterQuery : IQuery
    {
        /// <summary>
        /// The Parameter associated with the MSExcelRange, or null if it is not published.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "parameter")]
        public Output<DataReference> Parameter;

        /// <summary>
        /// The MSExcelRange.
        /// </summary>
        [Parameter]
        public DataReference ExcelRange;

        /// <summary>
        /// Looks up the parameters bound to the range's "Value" property, not to the range itself,
        /// so a range is treated as published only when its value is.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            DataReferenceSet dataReferences = GetParametersForEntityPropertyQuery.InvokeAndWait(context, ExcelRange, "Value");
            // Only exactly one match yields a parameter; an empty set or a set of two or more both
            // produce null. SetIfNotNull is given the Parameter output and the picked reference
            // together, so this line writes nothing when either of them is null.
            Output.SetIfNotNull(Parameter, (dataReferences.Count == 1 ? dataReferences[0] : null));
        }
    }
}
