using Melmedex.Core.Units;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.ICEngine.Data
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICEDataEntityWriter : ICEDataEntityReader
    {
        private readonly Project _project;

        public ICEDataEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            this._project = project;
        }

    public bool UseSchemeFile
    {
        get
        {
            return base.UseSchemeFile;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "UseSchemeFile", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string SchemeFilePath
    {
        get
        {
            return base.SchemeFilePath;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "SchemeFilePath", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public object ICSolver
    {
        get
        {
            return base.ICSolver;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "ICSolver", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string SetSolverProp
    {
        get
        {
            return base.SetSolverProp;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "SetSolverProp", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string LiftCurvePath
    {
        get
        {
            return base.LiftCurvePath;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "LiftCurvePath", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string IcEngineProfileFile
    {
        get
        {
            return base.IcEngineProfileFile;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "IcEngineProfileFile", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string UserBCProfileFile
    {
        get
        {
            return base.UserBCProfileFile;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "UserBCProfileFile", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string UserSettingsFilePath
    {
        get
        {
            return base.UserSettingsFilePath;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "UserSettingsFilePath", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string PreIterationJournal
    {
        get
        {
            return base.PreIterationJournal;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "PreIterationJournal", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string PostIterationJournal
    {
        get
        {
            return base.PostIterationJournal;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "PostIterationJournal", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string DyMSettingsFilePath
    {
        get
        {
            return base.DyMSettingsFilePath;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "DyMSettingsFilePath", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string BcSettingsFilePath
    {
        get
        {
            return base.BcSettingsFilePath;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "BcSettingsFilePath", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public object ICForteSimulation
    {
        get
        {
            return base.ICForteSimulation;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "ICForteSimulation", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public object Connections
    {
        get
        {
            return base.Connections;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "Connections", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public string Name
    {
        get
        {
            return base.Name;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "Name", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }

    public object Depth
    {
        get
        {
            return base.Depth;
        }
        set
        {
            var commandArgs = new Dictionary<string, object>() { { "Depth", value } };
            _project.SetProperties(_entity, commandArgs);
        }
    }
    }
}
