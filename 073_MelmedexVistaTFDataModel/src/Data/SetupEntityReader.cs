namespace Melmedex.VistaTF.DataModel.Data
{
    #region using

    using System;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    #endregion

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupEntityReader
    {
        public const string TypeString = "Setup";

        #region Fields and Constructor

        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        public SetupEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type Setup, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }

        #endregion

        #region Attributes

        public object GeometryDataConnections
        {
            get
            {
                return this._project.GetProperty(this._entity, "GeometryDataConnections");
            }
        }

        public object ConditionsDataConnections
        {
            get
            {
                return this._project.GetProperty(this._entity, "ConditionsDataConnections");
            }
        }

        public object DownstreamConnectionKeys
        {
            get
            {
                return this._project.GetProperty(this._entity, "DownstreamConnectionKeys");
            }
        }

        public Melmedex.Core.DataModel.DataReference ImportFilename
        {
            get
            {
                return (Melmedex.Core.DataModel.DataReference)this._project.GetProperty(this._entity, "ImportFilename");
            }
        }

        public string GeoFilename
        {
            get
            {
                return (string)this._project.GetProperty(this._entity, "GeoFilename");
            }
        }

        public string ControlFilename
        {
            get
            {
                return (string)this._project.GetProperty(this._entity, "ControlFilename");
            }
        }

        public string AeroFilename
        {
            get
            {
                return (string)this._project.GetProperty(this._entity, "AeroFilename");
            }
        }

        public string CorrelationsFilename
        {
            get
            {
                return (string)this._project.GetProperty(this._entity, "CorrelationsFilename");
            }
        }

        public string RealGasFilename
        {
            get
            {
                return (string)this._project.GetProperty(this._entity, "RealGasFilename");
            }
        }

        public bool UnknownMachineType
        {
            get
            {
                return (bool)this._project.GetProperty(this._entity, "UnknownMachineType");
            }
        }

        #endregion

        #region GetProperty

        public static object GetGeometryDataConnections(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SetupEntityReader(entity, project).GeometryDataConnections;
        }

        #endregion

        #region SetProperty

        public static void SetGeometryDataConnections(Melmedex.Core.DataModel.DataReference entity, object GeometryDataConnections, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SetupEntityWriter(entity, project).GeometryDataConnections = GeometryDataConnections;
        }

        #endregion

        #region GetProperty

        public static object GetConditionsDataConnections(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SetupEntityReader(entity, project).ConditionsDataConnections;
        }

        #endregion

        #region SetProperty

        public static void SetConditionsDataConnections(Melmedex.Core.DataModel.DataReference entity, object ConditionsDataConnections, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SetupEntityWriter(entity, project).ConditionsDataConnections = ConditionsDataConnections;
        }

        #endregion

        #region GetProperty

        public static object GetDownstreamConnectionKeys(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SetupEntityReader(entity, project).DownstreamConnectionKeys;
        }

        #endregion

        #region SetProperty

        public static void SetDownstreamConnectionKeys(Melmedex.Core.DataModel.DataReference entity, object DownstreamConnectionKeys, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SetupEntityWriter(entity, project).DownstreamConnectionKeys = DownstreamConnectionKeys;
        }

        #endregion

        #region GetProperty

        public static Melmedex.Core.DataModel.DataReference GetImportFilename(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SetupEntityReader(entity, project).ImportFilename;
        }

        #endregion

        #region SetProperty

        public static void SetImportFilename(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference ImportFilename, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SetupEntityWriter(entity, project).ImportFilename = ImportFilename;
        }

        #endregion

        #region GetProperty

        public static string GetGeoFilename(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SetupEntityReader(entity, project).GeoFilename;
        }

        #endregion

        #region SetProperty

        public static void SetGeoFilename(Melmedex.Core.DataModel.DataReference entity, string GeoFilename, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SetupEntityWriter(entity, project).GeoFilename = GeoFilename;
        }

        #endregion

        #region GetProperty

        public static string GetControlFilename(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SetupEntityReader(entity, project).ControlFilename;
        }

        #endregion

        #region SetProperty

        public static void SetControlFilename(Melmedex.Core.DataModel.DataReference entity, string ControlFilename, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SetupEntityWriter(entity, project).ControlFilename = ControlFilename;
        }

        #endregion

        #region GetProperty

        public static string GetAeroFilename(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SetupEntityReader(entity, project).AeroFilename;
        }

        #endregion

        #region SetProperty

        public static void SetAeroFilename(Melmedex.Core.DataModel.DataReference entity, string AeroFilename, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SetupEntityWriter(entity, project).AeroFilename = AeroFilename;
        }

        #endregion

        #region GetProperty

        public static string GetCorrelationsFilename(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SetupEntityReader(entity, project).CorrelationsFilename;
        }

        #endregion

        #region SetProperty

        public static void SetCorrelationsFilename(Melmedex.Core.DataModel.DataReference entity, string CorrelationsFilename, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SetupEntityWriter(entity, project).CorrelationsFilename = CorrelationsFilename;
        }

        #endregion

        #region GetProperty

        public static string GetRealGasFilename(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SetupEntityReader(entity, project).RealGasFilename;
        }

        #endregion

        #region SetProperty

        public static void SetRealGasFilename(Melmedex.Core.DataModel.DataReference entity, string RealGasFilename, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SetupEntityWriter(entity, project).RealGasFilename = RealGasFilename;
        }

        #endregion

        #region GetProperty

        public static bool GetUnknownMachineType(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SetupEntityReader(entity, project).UnknownMachineType;
        }

        #endregion

        #region SetProperty

        public static void SetUnknownMachineType(Melmedex.Core.DataModel.DataReference entity, bool UnknownMachineType, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new SetupEntityWriter(entity, project).UnknownMachineType = UnknownMachineType;
        }

        #endregion
    }
}
