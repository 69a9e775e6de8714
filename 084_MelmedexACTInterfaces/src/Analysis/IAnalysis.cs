using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.Analysis
{
    /// <summary>
    /// Contract for an analysis exposed to scripts in the Mechanical host. Inherits the data model
    /// object contract, so every member here sits on top of that one.
    /// </summary>
    [PublishedApplication("Mechanical")]
    [Published]
    public interface IAnalysis : IDataModelObject
    {
        /// <summary>
        /// Name of the Analysis Object
        /// </summary>
        // "string"
        [Published]
        string Name { get; }
        
        /// <summary>
        /// Id of the Analysis Object
        /// </summary>
        // "integer"
        [Published]
        int Id { get; }

        /// <summary>
        /// Name of the Solver that run the Analysis
        /// </summary>
        // "string"
        [Published]
        string SolverName { get; }

        /// <summary>
        /// Working directory of the Analysis
        /// </summary>
        // "string"
        [Published]
        string WorkingDir { get; }

        /// <summary>
        /// Returns multiple times when times of step are defined
        /// </summary>
        // "List of Number" 
        [Published]
        IList<double> StepsEndTime { get; }
        
        /// <summary>
        /// Property names
        /// </summary>
        [Published]
        IList<string> PropertyNames { get; }
        
        /// <summary>
        /// Get the property value
        /// </summary>
        [Published]
        object PropertyValue(string name);
        
        /// <summary>
        /// Set the property value
        /// </summary>
        [Published]
        void PropertyValue(string name, object value);

        /// <summary>
        /// Creates a user load
        /// </summary>
        [Published]
        IUserLoad CreateLoadObject(string objName);
        
        /// <summary>
        /// Creates a user result
        /// </summary>
        [Published]
        IUserResult CreateResultObject(string objName);

        /// <summary>
        /// Creates a user post
        /// </summary>
        [Published]
        IUserLoad CreatePostObject(string objName);
        
        /// <summary>
        /// GeoData Object
        /// </summary>
        // "GeoData Object"
        [Published]
        IGeoData GeoData { get; }
        
        /// <summary>
        ///  Mesh Object
        /// </summary>
        // "Mesh Object"
        [Published]
        IMeshData MeshData { get; }
        
        /// <summary>
        ///  Get the Post Object
        /// </summary>
        // "Post Object"
        [Published]
        IResultReader GetResultsData();

        /// <summary>
        ///  Generate the Mesh
        /// </summary>
        [Published]
        void GenerateMesh();
        
        /// <summary>
        ///  Solve the analysis
        /// </summary>
        [Published]
        void Solve(bool wait);

        /// <summary>
        ///  Write the input file in the working directory
        /// </summary>
        [Published]
        void WriteInputFile(string filename);

        /// <summary>
        /// Enumrable of Loads objects
        /// </summary>
        /// <returns>IEnumerable<IUsreLoad> </returns>
        [Published]
        IEnumerable<IUserLoad> LoadObjects { get; }
        
        /// <summary>
        /// Enumrable of Results objects
        /// </summary>
        /// <returns>IEnumerable<IUsreResult> </returns>
        [Published]
        IEnumerable<IUserResult> ResultObjects { get; }
        
        /// <summary>
        /// Enumrable of user objects
        /// </summary>
        /// <returns>IEnumerable<IUserObject> </returns>
        [Published]
        IEnumerable<IUserObject> UserObjects { get; }
        
        /// <summary>
        ///  Get the Solver Object
        /// </summary>
        // "Solver Object"
        [Published]
        IUserSolver Solver { get; }
        
        /// <summary>
        /// Current consistent unit for a quantity name
        /// </summary>
        [Published]
        string CurrentConsistentUnitFromQuantityName(string quantityName);

        /// <summary>
        /// Components
        /// </summary>
        [Published]
        IList<Melmedex.ACT.Interfaces.Common.ISelectionInfo> Components { get;}

        /// <summary>
        /// Looks up one entry from Components by its integer id. The id comes from the selection
        /// info, not from its position in the list.
        /// </summary>
        [Published]
        Melmedex.ACT.Interfaces.Common.ISelectionInfo ComponentById(int id);
        
        /// <summary>
        /// CoordinateSystem Objects
        /// </summary>
        // "CoordinateSystem Objects"
        [Published]
        IList<ICoordinateSystem> CoordinateSystems { get; }

        /// <summary>
        /// Looks up one entry from CoordinateSystems by its Id value, which is settable on the
        /// coordinate system itself.
        /// </summary>
        [Published]
        ICoordinateSystem CoordinateSystemById(int id);

        /// <summary>
        /// Physics and analysis type are reported as plain strings, not as SolveTypeEnum, so
        /// callers compare text.
        /// </summary>
        [Published]
        string PhysicsType { get; }

        /// <summary>
        /// Read-only. It sits beside SolverName and PhysicsType, and the analysis gives no setter
        /// for any of them.
        /// </summary>
        [Published]
        string AnalysisType { get; }

    }
}
