/*
 * Gives typed read and write access to the DataConnections property of a data-model entity whose
 * Type is TransferDataObject. The reader checks the type in its constructor and reads through
 * IReadDataModel.GetProperty. The writer derives from it, passes the same Project up as the read
 * model, and writes through Project.SetProperties with a one-entry dictionary. The static Get and
 * Set helpers build a throwaway reader or writer for each call, so every call repeats the type
 * check.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.Foundation.Data
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TransferDataObjectEntityReader
    {
        public const string TypeString = "TransferDataObject";
        protected readonly DataReference _entity;
    
        private readonly IReadDataModel _project;
    
        public TransferDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            // A mismatched entity fails here with an ArgumentException naming the actual type,
            // before any property access.
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type TransferDataObject, got " +
                                            entityReference.Type,
                                            "entityReference");
            }
            
            _entity = entityReference;
            _project = project;
            
        }
    
        public object DataConnections { get { return _project.GetProperty(_entity, TransferDataObjectEntityProperties.DataConnections); } }
        
        
        public static object GetDataConnections(DataReference entity, IReadDataModel project)
        {
            return new TransferDataObjectEntityReader(entity, project).DataConnections;
        }
        
        public static void SetDataConnections(DataReference entity, object DataConnections, Project project)
        {
            new TransferDataObjectEntityWriter(entity, project).DataConnections = DataConnections;
        }
        
        
    }
    
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TransferDataObjectEntityWriter : TransferDataObjectEntityReader
    {
        private readonly Project _project;
        
        public TransferDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        /// <summary>
        /// The new modifier hides the base property, so the setter is reachable only through a
        /// reference typed as the writer.
        /// </summary>
        public new object DataConnections
        {
            get { return base.DataConnections; }
            set
            {
                // This literal key matches the constant the getter reads; if the two diverged,
                // writes and reads would use different properties.
                _project.SetProperties(_entity, new Dictionary<string, object> { { "DataConnections", value } });
            }
        }
        
    }
    
}
