using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;

namespace Melmedex.MSExcel.Queries
{
    /// <summary>
    /// <para> 
    /// Gets the DataReference of an MSExcelRange entity from its name. 
    /// An exception is thrown if the entity is not found. 
    /// </para></summary>
    /// 
    /// <example><para>
    /// The following example shows how the user can get an MSExcelRange named "WB_Thickness".
    /// </para>
    /// 
    /// <code>
    ///     system1 = GetSystem(Name="XLS")
    ///     analysis1 = system1.GetContainer(ComponentName="Analysis")
    ///     setup1 = analysis1.GetExcelSetup()
    ///     file1 = setup1.GetFile()
    ///     range1 = file1.GetRange(Name="WB_Thickness")
    ///     write range1.CellRange
    ///     write range1.Value
    /// </code>
    /// </example>
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.MSExcel.Core.Addin:Analysis", "MSExcelFile", "GetRange")]
    [Melmedex.Core.Commands.Query("GetRange", Namespace = "MSExcel")]
    public class GetRangeQuery : Melmedex.Core.Commands.IQuery
    {
        /// <summary>
        /// The MSExcelFile.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.DataReference File = null;

        /// <summary>
        /// The Name of the MSExcelRange to retrieve.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public System.String Name = null;

        /// <summary>
        /// The DataRefence of the MSExcelRange entity.
        /// </summary>
        [Melmedex.Core.Commands.Parameter(IsReturnValue = true)]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ExcelRange = null;

        /// <summary>
        /// Executes this query with the current Context.
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            using (context.ContainerReadLock(File.Container))
            {
                // Ranges are listed across the whole container, so a range with the right name can
                // belong to another file; the ExcelFile check below filters those out.
                foreach (DataReference entity in context.Project.GetDataReferencesByType(File.Container, "MSExcelRange"))
                {
                    string entityName = entity.Name;
                    // Names are compared with ordinal, case-sensitive string equality, so a name
                    // differing only in case is skipped.
                    if (entityName != Name) continue;

                    object fileProp = context.Project.GetProperty(entity, "ExcelFile");
                    // The cast to object makes this a reference comparison, so the range matches
                    // only when its ExcelFile property is this same File reference, not merely an
                    // equal one.
                    if ((object)File != fileProp) continue;

                    // The first range matching both name and file wins; later duplicates are never
                    // examined.
                    Output.SetIfNotNull(ExcelRange, entity);
                    return;
                }
            }

            // The file name is read only after the read lock is released, and only on failure, so
            // that it can appear in the error message.
            String fileName = (String)GetEntityPropertyQuery.InvokeAndWait(context, File, "FileName");

            throw new ArgumentException(Message.Format("ExcelRange of name {0} not found in File {1}.", Name, fileName));
        }
    }
}
