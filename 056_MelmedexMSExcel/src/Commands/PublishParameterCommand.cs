using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Utilities.Collections;
using Melmedex.MSExcel.DataModel;
using Melmedex.MSExcel.Queries;
using Message = Melmedex.Core.Locale.Message;


namespace Melmedex.MSExcel.Commands
{
    /// <summary>
    /// <para>
    /// Publishes an MSExcelRange as a Parameter in the Workbench project. The IsOutput argument allows
    /// to publish the range as an input or an output parameter. The method returns the created Parameter entity.
    /// </para>
    /// <example>
    /// <para>
    /// The following example shows how to publish ranges as input or output parameters.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="XLS")
    ///     analysis1 = system1.GetContainer(ComponentName="Analysis")
    ///     setup1 = analysis1.GetExcelSetup()
    ///     file = setup1.AddFile(FilePath="C:\Test\ProcessCalculation.xlsx")
    ///     ValvePosition = file.GetRange(Name="WB_Valve_Position")
    ///     T1 = file.GetRange(Name="WB_T1")
    ///     input1 = file.PublishParameter( ValvePosition )
    ///     output1 = file.PublishParameter( T1 )
    /// </code>
    /// </example>
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.MSExcel.Core.Addin:Analysis", "MSExcelFile", "PublishParameter")]
    [Command(
        "PublishParameter",
        Namespace = "MSExcel",
        Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Visible
        )]
    public class PublishParameterCommand : ICommand
    {
        /// <param name="File">The MSEXcelFile.</param>
        [Melmedex.Core.Commands.Parameter]
        public DataReference File;

        /// <param name="ExcelRange">The MSExcelRange to be published as a parameter.</param>
        [Melmedex.Core.Commands.Parameter]
        public DataReference ExcelRange;

        /// <param name="IsOutput">True to specify that the range is published as an output parameter, or false for input parameter.</param>
        [Melmedex.Core.Commands.Parameter(IsOptional = true, Default = false)]
        public bool IsOutput;

        /// <param name="Parameter">DataReference of the created parameter.</param>
        [Melmedex.Core.Commands.Parameter(IsReturnValue = true, ReturnValueVariableName = "parameter")]
        public Output<DataReference> Parameter;

        public void Execute(IFullContext context)
        {
            ReadOnlyDictionary<string, object> properties;
            // The range properties are read under a read lock, and the lock is released before the
            // parameter commands below run. Those commands then work only from this snapshot.
            using (context.ContainerReadLock(this.ExcelRange.Container))
            {
                properties = context.Project.GetProperties(this.ExcelRange);
            }

            // Validate that the File is the expected file, be specified in the arguments to avoid future implicit parameters in the argument list.
            if (properties["ExcelFile"] != this.File)
            {
                // The range must belong to the File passed in, so a call cannot publish a range
                // from a different file.
                throw new ArgumentException(
                    Message.Format("The ExcelRange {0} doesn't reference the File {1}.", this.ExcelRange.Name, this.File.Name), "ExcelRange");
            }

            
            // The skip below needs all three checks: the range is flagged published, the direction
            // matches, and a parameter still exists for it. If the flag is set but no parameter is
            // found, the range is published again.
            bool isPublishedBeforeCommand = (bool)properties["IsPublished"];
            bool initialIsOutput = (bool)properties["IsOutput"];
            if (isPublishedBeforeCommand && initialIsOutput == this.IsOutput &&
                null != GetParameterInvoker.InvokeAndWait(context, this.ExcelRange))
            {
                // Already published the same way; nothing to re-publish.
                return;
            }

            string displayName = (string)properties["DisplayText"];
            // The range's "Value" property becomes the parameter. IsOutput is passed twice, once
            // for each of two flags of the create command, so an output parameter sets both and an
            // input sets neither.
            DataReference parameterReference =
                ParameterManager.Commands.CreateParameterCommand.InvokeAndWait(
                    context, 
                    this.ExcelRange, 
                    "Value", 
                    this.IsOutput,
                    this.IsOutput,
                    null, 
                    displayName);
            
            // Set the quantity name of the parameter.
            string valueQuantityName = (string)properties["ValueQuantityName"];
            // A null or empty quantity name leaves the parameter with whatever quantity it was
            // created with.
            if (!string.IsNullOrEmpty(valueQuantityName))
            {
                ParameterManager.Commands.SetParameterQuantityNameCommand.InvokeAndWait(context, parameterReference, valueQuantityName);
            }

            // The published state is written only after the parameter exists. If creation throws,
            // the range is not marked as published.
            using (context.ContainerWriteLock(this.ExcelRange.Container))
            {
                MSExcelRangeDataObject excelRange = context.Project.Bind<MSExcelRangeDataObject>(this.ExcelRange);
                excelRange.IsPublished = true;
                excelRange.IsOutput = this.IsOutput;

                // IsOutput is signalled only when it actually changed, so listeners are not told
                // the direction flipped when it did not.
                if (initialIsOutput == this.IsOutput)
                {
                    excelRange.SignalPropertyChanges("IsPublished");
                }
                else
                {
                    excelRange.SignalPropertyChanges("IsPublished", "IsOutput");
                }
            }
            
            // The new reference is returned only when the caller asked for a return value.
            Output.SetIfNotNull(this.Parameter, parameterReference);
        }
    }
}
