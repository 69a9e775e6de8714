/*
 * Gives typed access to five properties of a data-model entity whose Type is SolutionDataLink: two
 * ints, two strings and a string-to-string dictionary. The reader validates the entity type in its
 * constructor, and each getter fetches an object from IReadDataModel.GetProperty and casts it to
 * the declared type. The writer subclass hides each property with a new one whose setter sends a
 * one-entry dictionary to Project.SetProperties, so setting several values takes one call each.
 * For example, the static GetID builds a throwaway reader, which checks the type, reads the ID
 * property and unboxes it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.CFX.Foundation.DataTransfer;

namespace Melmedex.CFX.Foundation.DataTransfer
{
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionDataLinkEntityReader
    {
        public const string TypeString = "SolutionDataLink";
        protected readonly DataReference _entity;
    
        /// <summary>
        /// Kept as the read interface; the writer stores the same object again, typed as Project,
        /// to reach SetProperties.
        /// </summary>
        private readonly IReadDataModel _project;
    
        public SolutionDataLinkEntityReader(DataReference entityReference, IReadDataModel project)
        {
            // Compared by string equality; any other type, such as TransferDataObject, throws
            // ArgumentException before the fields are set.
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SolutionDataLink, got " +
                                            entityReference.Type,
                                            "entityReference");
            }
            
            _entity = entityReference;
            _project = project;
            
        }
    
        /// <summary>
        /// The cast is an unbox: a stored null throws NullReferenceException, and a boxed value of
        /// another numeric type such as long throws InvalidCastException.
        /// </summary>
        public int ID { get { return (int) _project.GetProperty(_entity, SolutionDataLinkEntityProperties.ID); } }
        

        public int SecondID { get { return (int) _project.GetProperty(_entity, SolutionDataLinkEntityProperties.SecondID); } }
        

        /// <summary>
        /// A null value passes through as null; a value of another type throws
        /// InvalidCastException.
        /// </summary>
        public string DataEntityType { get { return (string) _project.GetProperty(_entity, SolutionDataLinkEntityProperties.DataEntityType); } }
        

        public string SystemName { get { return (string) _project.GetProperty(_entity, SolutionDataLinkEntityProperties.SystemName); } }
        

        /// <summary>
        /// The cast makes no copy of whatever GetProperty returned; to store a changed map, assign
        /// it through the writer's LastFilename.
        /// </summary>
        public Dictionary<string, string> LastFilename { get { return (Dictionary<string, string>) _project.GetProperty(_entity, SolutionDataLinkEntityProperties.LastFilename); } }
        
        
        public static int GetID(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataLinkEntityReader(entity, project).ID;
        }
        
        /// <summary>
        /// Builds a writer, which runs the same type check, then issues one SetProperties call; for
        /// example, SetID(e, 7, p) sends a single entry mapping ID to 7.
        /// </summary>
        public static void SetID(DataReference entity, int ID, Project project)
        {
            new SolutionDataLinkEntityWriter(entity, project).ID = ID;
        }
        
        public static int GetSecondID(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataLinkEntityReader(entity, project).SecondID;
        }
        
        public static void SetSecondID(DataReference entity, int SecondID, Project project)
        {
            new SolutionDataLinkEntityWriter(entity, project).SecondID = SecondID;
        }
        
        public static string GetDataEntityType(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataLinkEntityReader(entity, project).DataEntityType;
        }
        
        public static void SetDataEntityType(DataReference entity, string DataEntityType, Project project)
        {
            new SolutionDataLinkEntityWriter(entity, project).DataEntityType = DataEntityType;
        }
        
        public static string GetSystemName(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataLinkEntityReader(entity, project).SystemName;
        }
        
        public static void SetSystemName(DataReference entity, string SystemName, Project project)
        {
            new SolutionDataLinkEntityWriter(entity, project).SystemName = SystemName;
        }
        
        public static Dictionary<string, string> GetLastFilename(DataReference entity, IReadDataModel project)
        {
            return new SolutionDataLinkEntityReader(entity, project).LastFilename;
        }
        
        public static void SetLastFilename(DataReference entity, Dictionary<string, string> LastFilename, Project project)
        {
            new SolutionDataLinkEntityWriter(entity, project).LastFilename = LastFilename;
        }
        
        
    }
    
    
    
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionDataLinkEntityWriter : SolutionDataLinkEntityReader
    {
        private readonly Project _project;
        
        /// <summary>
        /// The project goes to the base as the read model and is also kept here, typed as Project,
        /// for writes.
        /// </summary>
        public SolutionDataLinkEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        public new int ID
        {
            // Getters defer to the reader, so reads and writes on a writer go through the same
            // project object.
            get { return base.ID; }
            set
            {
                // Each setter sends a dictionary holding only its own key; the literal must equal
                // the matching SolutionDataLinkEntityProperties constant, or reads and writes
                // would use different names.
                _project.SetProperties(_entity, new Dictionary<string, object> { { "ID", value } });
            }
        }
        
        public new int SecondID
        {
            get { return base.SecondID; }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> { { "SecondID", value } });
            }
        }
        
        public new string DataEntityType
        {
            get { return base.DataEntityType; }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> { { "DataEntityType", value } });
            }
        }
        
        public new string SystemName
        {
            get { return base.SystemName; }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> { { "SystemName", value } });
            }
        }
        
        public new Dictionary<string, string> LastFilename
        {
            get { return base.LastFilename; }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> { { "LastFilename", value } });
            }
        }
        
        
        

    }
    
}
