/*
 * Takes Mechanical results into a Setup cell. ValidateInputData limits which upstream models may
 * feed this one. ObtainTransferDataFromUpstreamContainer resolves the upstream results file and
 * requires it on disk, and TransferFile hands that same path back unchanged.
 */
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;
using System;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.IO;
using Melmedex.Addins.Infrastructure.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
    #region Mechanical Input Data Helper

    /// <summary>
    /// ImportDataHelper for Mechanical system
    /// </summary>
    internal sealed class MechanicalInputDataHelper : SetupContainerInputDataHelper
    {
        internal MechanicalInputDataHelper(IFullContext context, DataContainerReference container,
            string dataTransferIdentifier, string solverType, string physicsType) :
            base(context, container, dataTransferIdentifier, solverType, physicsType)
        {
        }

        internal override void ValidateInputData(DataContainerReference upstreamSourceContainer)
        {
            // The base checks run first; the physics and geometry checks below only add further
            // rejections.
            base.ValidateInputData(upstreamSourceContainer);

            // check if we are using mechanical for both thermal and structural conditions
            if (Addin.GetPhysicsType(context, container) == "Structural" && Addin.GetPhysicsType(context, upstreamSourceContainer) == "Thermal")
            {
                // check if the attach type for both the containers are same
                if (RefreshHelper.GetAttachType(context, container) != RefreshHelper.GetAttachType(context, upstreamSourceContainer))
                {
                    // For a structural cell fed by a thermal one, both attach types must be equal,
                    // and a mismatch in either direction is rejected.
                    throw new AddinUserException(Message.Format("The Analysis Type Geometry cell property must match for both models to transfer data from model to another."));
                }
            }
            else if (RefreshHelper.GetAttachType(context, upstreamSourceContainer) == GeometryAttachType.ThreeDimensional &&
              RefreshHelper.GetAttachType(context, container) == GeometryAttachType.TwoDimensional)
            {
                // For every other physics pairing, only a 3D upstream feeding a 2D downstream is
                // rejected; 2D into 3D passes.
                throw new AddinUserException(Message.Format("This data transfer link cannot be created, Upstream 3D geometry linked to a 2D geometry."));
            }
        }

        internal override string ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {

            DataReference mechanicalTransferFileReference =
                (DataReference)DataModelHelper.GetProperty<DataReference>(
                    context, transferData, "TransferFile");
            // Starts empty so that a missing TransferFile reference falls through to the existence
            // check: File.Exists on an empty string is false, and the message then shows an empty
            // path.
            string mechanicalOutputFile = string.Empty;

            if (mechanicalTransferFileReference != null)
            {
              mechanicalOutputFile =
                (string)DataModelHelper.GetProperty<string>(context, mechanicalTransferFileReference, "Location");
            }

            if (!File.Exists(mechanicalOutputFile))
            {
                throw new InvalidOperationException(Message.Format(
                  "Cannot refresh {0}.  Mechanical results file does not exist: {1}",
                  FormatUtilities.FormatComponentDisplayName(container),
                  mechanicalOutputFile));
            }

            return mechanicalOutputFile;
        }

        internal override String TransferFile(String sourceDataTransferFilePath)
        {
            // Returns the upstream results path as given rather than building another one.
            return sourceDataTransferFilePath;
        }
    }

    #endregion
}
