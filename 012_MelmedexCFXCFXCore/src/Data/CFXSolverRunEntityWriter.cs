using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// This class allows writing properties on the CFXSolverRunEntity entity as well as
    /// reading them, which is handled in a base class.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    public class CFXSolverRunEntityWriter : CFXSolverRunEntityReader
    {
        Project _project;
        /// <summary>
        /// Constructs a new CFXSolverRunEntityWriter, used to
        /// update an existing CFXSolverRunEntity
        /// entity value.
        /// </summary>
        /// <param name="entityReference">The DataModel.DataReference pointing to the entity whose properties will be read.</param>
        /// <param name="project">The Project containing the referenced entity.</param>
        public CFXSolverRunEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }

        /// <summary>
        /// Gets or sets the ResultsFile property as an instance of DataModel.DataReference.
        /// </summary>
        public DataReference ResultsFile
{
    get
    {
        return base.ResultsFile;
    }
        set
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("ResultsFile", value);
        _project.SetProperties(_entity, properties);
    }
}


        /// <summary>
        /// Gets or sets the OutFile property as an instance of DataModel.DataReference.
        /// </summary>
        public DataReference OutFile
{
    get
    {
        return base.OutFile;
    }
        set
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("OutFile", value);
        _project.SetProperties(_entity, properties);
    }
}


        /// <summary>
        /// Gets or sets the ExtendedFiles property as an instance of DataModel.DataReferenceSet.
        /// </summary>
        public DataReferenceSet ExtendedFiles
{
    get
    {
        return base.ExtendedFiles;
    }
        set
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("ExtendedFiles", value);
        _project.SetProperties(_entity, properties);
    }
}


        /// <summary>
        /// Gets or sets the MELMEDEXFile property as an instance of DataModel.DataReference.
        /// </summary>
        public DataReference MELMEDEXFile
{
    get
    {
        return base.MELMEDEXFile;
    }
        set
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("MELMEDEXFile", value);
        _project.SetProperties(_entity, properties);
    }
}


        /// <summary>
        /// Gets or sets the MELMEDEXRestartDB property as an instance of DataModel.DataReference.
        /// </summary>
        public DataReference MELMEDEXRestartDB
{
    get
    {
        return base.MELMEDEXRestartDB;
    }
        set
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("MELMEDEXRestartDB", value);
        _project.SetProperties(_entity, properties);
    }
}


        /// <summary>
        /// Gets or sets the BakResultsFile property as an instance of DataModel.DataReference.
        /// </summary>
        public DataReference BakResultsFile
{
    get
    {
        return base.BakResultsFile;
    }
        set
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("BakResultsFile", value);
        _project.SetProperties(_entity, properties);
    }
}


        /// <summary>
        /// Gets or sets the Imported property as an instance of Boolean.
        /// </summary>
        public Boolean Imported
{
    get
    {
        return base.Imported;
    }
        set
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("Imported", value);
        _project.SetProperties(_entity, properties);
    }
}


    }
}
