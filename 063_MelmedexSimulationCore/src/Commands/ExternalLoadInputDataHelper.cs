/*
 * Three input data helpers take their data from an upstream External Data system. Each resolves
 * the upstream output XML through ExternalDataTransferHelper and inspects its content to decide
 * whether it fits this cell. When finalizing, each copies the referenced input files into the data
 * transfer directory and rewrites the XML copy there. The Setup variant accepts load data and only
 * warns on an empty file; the two Model variants accept material field data or ECAD format data
 * and throw on an empty file. context, container and dataTransferFilesDirectory are inherited from
 * the base classes.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.IO;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.Exceptions;

namespace Melmedex.Simulation.Core.Commands
{
	#region External Data System Helper

	/// <summary>
	/// InputDataHelper for External Data system
	/// </summary>
	internal class ExternalLoadInputDataHelper : SetupContainerInputDataHelper
    {
        internal ExternalLoadInputDataHelper(IFullContext context,
            DataContainerReference container,
            string dataTransferIdentifier,
            string solverType) : base(context, container, dataTransferIdentifier, solverType, "")
        {
        }

        internal override string ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {
            string dataTransferFilePath = ExternalDataTransferHelper.ObtainTransferDataFromUpstreamContainer(
              transferData, context, container, dataTransferFilesDirectory);

            // An empty file only produces a warning; the method goes on and still returns the
            // path.
            if (ExternalDataTransferHelper.HasNoFilesInExternalLoadData(dataTransferFilePath))
            {
                ErrorHelper.PublishWarningMessage(Message.Format("The upstream system does not provide any External Data " +
                                                          "compatible with this Setup component. It will be unable to" +
                                                          " update until the connection is removed, or compatible External Data is added to the" +
                                                          " upstream system."), "", container.Name, container);
            }

            // This rejects only a file that has thickness columns and no load columns. A file with
            // neither passes, and a file with both passes because it has loads.
            if (!ExternalDataTransferHelper.HasLoad(dataTransferFilePath) &&
                ExternalDataTransferHelper.HasThickness(dataTransferFilePath))
            {
					throw new Exception(
					Message.Format(
						"The upstream system doesn't provide the load information. " +
						"Please provide the load information from the upstream system and then try again. " +
						" Note: External Data representing the thickness information should be attached to a Model cell."));
				}

            return dataTransferFilePath;

        }

        internal override void FinalizeDataTransfer(DataReference transferData)
        {
            FinalizeExternalLoadTransfer(context, container, transferData, dataTransferFilesDirectory);
        }

        /// <summary>
        /// Shared with ExternalLoadMaterialFieldDataInputHelperForModel, whose FinalizeDataTransfer
        /// calls it.
        /// </summary>
        internal static void FinalizeExternalLoadTransfer(IFullContext context, DataContainerReference container,
            DataReference transferData, string dataTransferFilesDirectory)
        {
            string outputFilePath = ExternalDataTransferHelper.ObtainTransferDataFromUpstreamContainer(transferData, 
                context ,container, dataTransferFilesDirectory);

            outputFilePath = Path.Combine(dataTransferFilesDirectory, Path.GetFileName(outputFilePath));

            ExternalDataTransferHelper.ProcessInputFilesDataTransfer(outputFilePath, transferData,
                context, container, dataTransferFilesDirectory);
        }
    }
    #endregion

    #region External Data Model Helper- Material Field Data

    /// <summary>
    /// External Data Model InputDataHelper for External Data system
    /// </summary>
    internal class ExternalLoadMaterialFieldDataInputHelperForModel : ModelContainerInputDataHelper
    {
		/// <summary>
		/// Suffix appended to the data transfer identifier in the constructor and returned by
		/// GetAnalysisType, e.g. X becomes XMaterialFieldData, which keeps it apart from the ECAD
		/// helper's identifier for the same base value.
		/// </summary>
		internal static string AnalysisType = "MaterialFieldData";

        internal ExternalLoadMaterialFieldDataInputHelperForModel(IFullContext context,
          DataContainerReference container,
          string dataTransferIdentifier,
          string solverType) : base(context, container, dataTransferIdentifier + AnalysisType, solverType)
        {


        }

        internal override string GetAnalysisType()
        {
            return AnalysisType;
        }

        internal override string ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {
            string dataTransferFilePath = ExternalDataTransferHelper.ObtainTransferDataFromUpstreamContainer(
              transferData, context, container, dataTransferFilesDirectory);

            // Unlike the Setup helper, an empty file is an error here.
            if(ExternalDataTransferHelper.HasNoFilesInExternalLoadData(dataTransferFilePath))
            {
                throw new ExternalDataEmptyException();
            }

            if (!ExternalDataTransferHelper.HasMaterialFieldData(dataTransferFilePath))
            {
                var thirdRow = "The upstream system doesn't provide Material Field Data information. " +
                                        "Please specify this information in the upstream system and try again.";

                // The load note is added only when the file does carry load columns, pointing the
                // user to a Setup cell instead.
                if (ExternalDataTransferHelper.HasLoad(dataTransferFilePath))
                {
                    thirdRow += " Note: External Data representing loads and boundary conditions should be attached to a Setup cell.";
                }

                throw new ExternalDataTransferException(Message.Format(thirdRow));
            }

            return dataTransferFilePath;

        }

        internal override void FinalizeDataTransfer(DataReference transferData)
        {
            ExternalLoadInputDataHelper.FinalizeExternalLoadTransfer(context, container, transferData, dataTransferFilesDirectory);
        }
    }
   #endregion

    #region External Data Model Helper- ECAD

    /// <summary>
    /// External Data Model InputDataHelper for External Data system
    /// </summary>
    internal class ExternalTraceDataInputDataHelperForModel : ModelContainerInputDataHelper
    {
        /// <summary>
        /// Suffix appended to the identifier and returned by GetAnalysisType, e.g. X becomes XEcad.
        /// </summary>
        internal static string AnalysisType = "Ecad";

        internal ExternalTraceDataInputDataHelperForModel(IFullContext context,
          DataContainerReference container,
          string dataTransferIdentifier,
          string solverType) : base(context, container,  dataTransferIdentifier + AnalysisType, solverType)
        {


        }

        internal override string GetAnalysisType()
        {
            return AnalysisType;
        }

        internal override string ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {
            string dataTransferFilePath = ExternalDataTransferHelper.ObtainTransferDataFromUpstreamContainer(
              transferData, context, container, dataTransferFilesDirectory);

            if (ExternalDataTransferHelper.HasNoFilesInExternalLoadData(dataTransferFilePath))
            {
                throw new ExternalDataEmptyException();
            }

            // Requires at least one FileDataProperty with a FormatType from the ECAD list; load or
            // thickness data alone is rejected.
            if (!ExternalDataTransferHelper.HasECADData(dataTransferFilePath))
            {
                throw new Exception(
                Message.Format(
                    "The upstream system doesn't provide the metal fraction information. " +
                    "Please provide the metal fraction information from the upstream system and then try again."));
            }

            return dataTransferFilePath;

        }

        internal override void FinalizeDataTransfer(DataReference transferData)
        {
            // These are the same steps as
            // ExternalLoadInputDataHelper.FinalizeExternalLoadTransfer: the upstream output is
            // resolved and checked again, and its same-named copy in the transfer directory is
            // used. The input files are then copied.
            string outputFilePath = ExternalDataTransferHelper.ObtainTransferDataFromUpstreamContainer(transferData,
            context, container, dataTransferFilesDirectory);

            outputFilePath = Path.Combine(dataTransferFilesDirectory, Path.GetFileName(outputFilePath));

            ExternalDataTransferHelper.ProcessInputFilesDataTransfer(outputFilePath, transferData,
                context, container, dataTransferFilesDirectory);
        }
    }
    #endregion
}
