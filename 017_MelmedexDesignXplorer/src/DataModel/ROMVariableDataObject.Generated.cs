namespace Melmedex.DesignXplorer.DataModel 
{
        using System;
        using System.Collections.Generic;
        using Melmedex.Core.DataModel;
        using Melmedex.Core.DataModel.ProjectSystem;
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class ROMVariableDataObjectEntityReader
        {
            public const string TypeString = "ROMVariableDataObject";
            protected readonly DataReference _entity;
            private readonly IReadDataModel _project;
    
            public ROMVariableDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
            {
                if (entityReference.Type != TypeString)
                    throw new ArgumentException("Expected entity of type ROMVariableDataObject, got " + entityReference.Type, "entityReference");
                _entity = entityReference;
                _project = project;
            }
    
            public object Value
            {
                get { return _project.GetProperty(_entity,"Value");  }
            }
    
            public object LowerBound
            {
                get { return _project.GetProperty(_entity,"LowerBound");  }
            }
    
            public object UpperBound
            {
                get { return _project.GetProperty(_entity,"UpperBound");  }
            }
    
            public bool IsPublished
            {
                get { return (bool)_project.GetProperty(_entity,"IsPublished");  }
            }
    
            /// <summary>
            /// Get value from entity reference.
            /// </summary>
            public static object GetValue(DataReference entity, IReadDataModel project)
            {
                return new ROMVariableDataObjectEntityReader(entity, project).Value;
            }

            /// <summary>
            /// Write value to entity reference.
            /// </summary>
            public static void SetValue(DataReference entity, object Value, Project project)
            {
                new ROMVariableDataObjectEntityWriter(entity, project).Value = Value;
            }

            /// <summary>
            /// Get value from entity reference.
            /// </summary>
            public static object GetLowerBound(DataReference entity, IReadDataModel project)
            {
                return new ROMVariableDataObjectEntityReader(entity, project).LowerBound;
            }

            /// <summary>
            /// Write value to entity reference.
            /// </summary>
            public static void SetLowerBound(DataReference entity, object LowerBound, Project project)
            {
                new ROMVariableDataObjectEntityWriter(entity, project).LowerBound = LowerBound;
            }

            /// <summary>
            /// Get value from entity reference.
            /// </summary>
            public static object GetUpperBound(DataReference entity, IReadDataModel project)
            {
                return new ROMVariableDataObjectEntityReader(entity, project).UpperBound;
            }

            /// <summary>
            /// Write value to entity reference.
            /// </summary>
            public static void SetUpperBound(DataReference entity, object UpperBound, Project project)
            {
                new ROMVariableDataObjectEntityWriter(entity, project).UpperBound = UpperBound;
            }

            /// <summary>
            /// Get value from entity reference.
            /// </summary>
            public static bool GetIsPublished(DataReference entity, IReadDataModel project)
            {
                return new ROMVariableDataObjectEntityReader(entity, project).IsPublished;
            }

            /// <summary>
            /// Write value to entity reference.
            /// </summary>
            public static void SetIsPublished(DataReference entity, bool IsPublished, Project project)
            {
                new ROMVariableDataObjectEntityWriter(entity, project).IsPublished = IsPublished;
            }
        }
    
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class ROMVariableDataObjectEntityWriter : ROMVariableDataObjectEntityReader
        {
            private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
            
            public ROMVariableDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
            {
                _project = project;
            }

            public new object Value 
            {
                get { return base.Value; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("Value", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new object LowerBound 
            {
                get { return base.LowerBound; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("LowerBound", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new object UpperBound 
            {
                get { return base.UpperBound; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("UpperBound", value);
                    _project.SetProperties(_entity, dict); 
                }
            }

            public new bool IsPublished 
            {
                get { return base.IsPublished; }

                set 
                { 
                    Dictionary<string,object> dict = new Dictionary<string, object>();
                    dict.Add("IsPublished", value);
                    _project.SetProperties(_entity, dict); 
                }
            }
        }
}
