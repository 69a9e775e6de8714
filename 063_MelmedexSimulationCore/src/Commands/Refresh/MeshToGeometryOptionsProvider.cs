using System;
using Melmedex.Simulation.Core.DataModel;
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands.Refresh
{
    /// <summary>   Mesh to geometry options provider. </summary>
    /// <exclude/>
    public class MeshToGeometryOptionsProvider : IMeshToGeometryOptionsProvider
    {
        readonly IFullContext _context;
        readonly Melmedex.Core.DataModel.ProjectSystem.DataContainerReference _containerReference;
        readonly Melmedex.Simulation.Core.DataModel.MeshConversionOptions _importSettingsEntity;
        private bool disposed;

        /// <summary>   Constructor. </summary>
        /// <param name="context">                  The IFullContext . </param>
        /// <param name="containerReference">       The Melmedex.Core.DataModel.ProjectSystem.DataContainerReference. </param>
        public MeshToGeometryOptionsProvider(IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerReference)
        {
            // This instance owns this context and releases it in Dispose, while the caller's
            // context stays untouched.
            _context = context.CreateCallbackContext();

            _containerReference = containerReference;

            // Only the first MeshConversionOptionsEntity reference is used, and it is bound once
            // here through the caller's context.
            var dr = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, containerReference, "MeshConversionOptionsEntity"));

            // This is null when the container has no such reference or the bind yields nothing.
            // Every getter below must allow for that.
            _importSettingsEntity = dr == null ? null : context.Project.TryBind<Melmedex.Simulation.Core.DataModel.MeshConversionOptions>(dr);
            disposed = false;
        }

        #region IMeshToGeometryOptionsProvider interface

        /// <summary>   Gets the target unit system. </summary>
        /// <value> The target unit system. </value>
        public string TargetUnitSystem
        {
            get
            {
                var unit = "m";
                var dr = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_context, _containerReference, "GeneralModelAssemblyProperties"));
                if (dr != null)
                {
                    unit = DataModelHelper.GetProperty<string>(_context, dr, "LengthUnit");
                }

                return Addin.GetUnitSystemForLengthUnit(unit);
            }
        }

        /// <summary>   Gets a value indicating whether the create geometry. </summary>
        /// <value> True if create geometry, false if not. </value>
        public bool CreateGeometry
        {
            // With no settings, this is always false. When the feature is disabled, geometry is
            // created whenever settings exist, whatever their CreateGeometry flag. Only with the
            // feature enabled does that flag decide.
            get { return _importSettingsEntity != null && (!Features.Current.GetFeatureState("Mechanical.ExternalModelNoGrouping").IsEnabled || _importSettingsEntity.CreateGeometry); }
        }

        public double ToleranceAngle
        {
            get
            {
                if (_importSettingsEntity == null)
                {
                    return 45.0; // Default value is 45 degrees.
                }
                // The stored quantity is converted, so callers always get degrees whatever unit
                // the settings hold.
                return _importSettingsEntity.ToleranceAngle.GetConvertedValue("degree");
            }
        }

        public double VertexInsertionAngle
        {
            get
            {
                if (_importSettingsEntity == null)
                {
                    // This default comes from the options type, unlike the literal 45 used for
                    // ToleranceAngle.
                    return Melmedex.Simulation.Core.DataModel.MeshConversionOptions.DefaultVertexInsertionAngle;
                }

                return _importSettingsEntity.VertexInsertionAngle.GetConvertedValue("degree");
            }
        }

        /// <summary>   Gets a value indicating whether the create geometry face components. </summary>
        /// <value> True if create geometry face components, false if not. </value>
        public bool CreateGeometryFaceComponents
        {
            // CreateGeometry is evaluated first, so _importSettingsEntity is never dereferenced
            // when it is null. All component flags are false whenever geometry is not created.
            get { return CreateGeometry && _importSettingsEntity.CreateGeometryFaceComponents; }
        }

        /// <summary>   Gets a value indicating whether the create geometry edge components. </summary>
        /// <value> True if create geometry edge components, false if not. </value>
        public bool CreateGeometryEdgeComponents
        {
            get { return CreateGeometry && _importSettingsEntity.CreateGeometryEdgeComponents; }
        }

        /// <summary>   Gets a value indicating whether the create geometry vertex components. </summary>
        /// <value> True if create geometry vertex components, false if not. </value>
        public bool CreateGeometryVertexComponents
        {
            get { return CreateGeometry && _importSettingsEntity.CreateGeometryVertexComponents; }
        }

        /// <summary>   Gets the nodal component key. </summary>
        /// <value> The nodal component key. </value>
        public string NodalComponentKey
        {
            // This gives an empty string rather than null when no geometry is created.
            get { return CreateGeometry ? _importSettingsEntity.ComponentKey : string.Empty; }
        }

        /// <summary>   Gets a value indicating whether the process line bodies. </summary>
        /// <value> True if process line bodies, false if not. </value>
        public bool ProcessLineBodies
        {
            get { return CreateGeometry && _importSettingsEntity.ProcessLineBodies; }
        }

        /// <summary>   Gets the type of the analysis. </summary>
        /// <value> The type of the analysis. </value>
        public int AnalysisType
        {
            get
            {
                // The container's attach type is the result when no settings entity exists.
                var attachType = RefreshHelper.GetAttachType(_context, _containerReference);
                if (_importSettingsEntity != null)
                {
                    if (attachType != _importSettingsEntity.GeometryImportAnalysisType)
                    {
                        // This getter throws when the settings' analysis type differs from the
                        // container's, so callers reading AnalysisType must be ready for a
                        // UserReadableFailureException.
                        throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("Unable to mix 2D/3D Analysis Type. Import for {0} will fail.", Melmedex.Addins.Infrastructure.Utilities.FormatUtilities.FormatComponentDisplayName(_containerReference)));
                    }
                    attachType = _importSettingsEntity.GeometryImportAnalysisType;
                }
                // The enum is passed to the interface as its underlying int.
                return (int)attachType;
            }
        }

        #endregion IMeshToGeometryOptionsProvider interface

        #region IDisposable       

        ~MeshToGeometryOptionsProvider()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    _context.Dispose();
                }
            }

            disposed = true;
        }

        #endregion IDisposable
    }
}
