using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.MELMEDEX.DataModel;

namespace Melmedex.MELMEDEX.DataModel
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class MELMEDEXFileDataEntityReader
    {
        /// <summary>
        /// Type of the entity as a string (same string as the data model SPI).
        /// </summary>
        public const string TypeString = "MELMEDEXFileData";

        /// <summary>
        /// The wrapped entity reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// The wrapped project.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type MELMEDEXFileData and an interface of the project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public MELMEDEXFileDataEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type MELMEDEXFileData, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }

    }

    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class MELMEDEXFileDataEntityWriter : MELMEDEXFileDataEntityReader
    {
        /// <summary>
        /// The wrapped project in writing form.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type MELMEDEXFileData and a project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public MELMEDEXFileDataEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

    }
}
namespace Melmedex.MELMEDEX.DataModel
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class APDLParameterDataObjectEntityReader
    {
        /// <summary>
        /// Type of the entity as a string (same string as the data model SPI).
        /// </summary>
        public const string TypeString = "APDLParameterDataObject";

        /// <summary>
        /// The wrapped entity reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// The wrapped project.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;


        /// <summary>
        /// Property getter. 
        /// </summary>
        public object Value
        {
            get { return _project.GetProperty(_entity, "Value"); }
        }

        /// <summary>
        /// Static getter. Nested properties must be referred as 'Foo.Bar'.
        /// </summary>
        public static object GetValue(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new APDLParameterDataObjectEntityReader(entity, project).Value;
        }

        /// <summary>
        /// Static setter. Nested properties must be referred as 'Foo.Bar'.
        /// </summary>
        public static void SetValue(Melmedex.Core.DataModel.DataReference entity, object Value, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new APDLParameterDataObjectEntityWriter(entity, project).Value = Value;
        }


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type APDLParameterDataObject and an interface of the project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public APDLParameterDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type APDLParameterDataObject, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }

    }

    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class APDLParameterDataObjectEntityWriter : APDLParameterDataObjectEntityReader
    {
        /// <summary>
        /// The wrapped project in writing form.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        /// <summary>
        /// Property setter. 
        /// </summary>
        public object Value
        {
            get { return base.Value; }
            set
            {
                var dico = new Dictionary<string, object>();
                dico.Add("Value", value);
                _project.SetProperties(_entity, dico);
            }
        }


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type APDLParameterDataObject and a project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public APDLParameterDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

    }
}
namespace Melmedex.MELMEDEX.DataModel
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CDBDataObjectEntityReader
    {
        /// <summary>
        /// Type of the entity as a string (same string as the data model SPI).
        /// </summary>
        public const string TypeString = "CDBDataObject";

        /// <summary>
        /// The wrapped entity reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// The wrapped project.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type CDBDataObject and an interface of the project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public CDBDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type CDBDataObject, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }

    }

    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CDBDataObjectEntityWriter : CDBDataObjectEntityReader
    {
        /// <summary>
        /// The wrapped project in writing form.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type CDBDataObject and a project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public CDBDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

    }
}
namespace Melmedex.MELMEDEX.DataModel
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DatabaseDataObjectEntityReader
    {
        /// <summary>
        /// Type of the entity as a string (same string as the data model SPI).
        /// </summary>
        public const string TypeString = "DatabaseDataObject";

        /// <summary>
        /// The wrapped entity reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// The wrapped project.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type DatabaseDataObject and an interface of the project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public DatabaseDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type DatabaseDataObject, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }

    }

    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DatabaseDataObjectEntityWriter : DatabaseDataObjectEntityReader
    {
        /// <summary>
        /// The wrapped project in writing form.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type DatabaseDataObject and a project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public DatabaseDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

    }
}
namespace Melmedex.MELMEDEX.DataModel
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class InputFileDataObjectEntityReader
    {
        /// <summary>
        /// Type of the entity as a string (same string as the data model SPI).
        /// </summary>
        public const string TypeString = "InputFileDataObject";

        /// <summary>
        /// The wrapped entity reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// The wrapped project.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;


        /// <summary>
        /// Property getter. 
        /// </summary>
        public List<Melmedex.Core.DataModel.DataReference> Parameters
        {
            get { return (List<Melmedex.Core.DataModel.DataReference>) _project.GetProperty(_entity, "Parameters"); }
        }

        /// <summary>
        /// Static getter. Nested properties must be referred as 'Foo.Bar'.
        /// </summary>
        public static List<Melmedex.Core.DataModel.DataReference> GetParameters(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new InputFileDataObjectEntityReader(entity, project).Parameters;
        }

        /// <summary>
        /// Static setter. Nested properties must be referred as 'Foo.Bar'.
        /// </summary>
        public static void SetParameters(Melmedex.Core.DataModel.DataReference entity, List<Melmedex.Core.DataModel.DataReference> Parameters, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new InputFileDataObjectEntityWriter(entity, project).Parameters = Parameters;
        }

        /// <summary>
        /// Property getter. 
        /// </summary>
        public string FileName
        {
            get { return (System.String) _project.GetProperty(_entity, "FileName"); }
        }

        /// <summary>
        /// Static getter. Nested properties must be referred as 'Foo.Bar'.
        /// </summary>
        public static string GetFileName(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new InputFileDataObjectEntityReader(entity, project).FileName;
        }

        /// <summary>
        /// Static setter. Nested properties must be referred as 'Foo.Bar'.
        /// </summary>
        public static void SetFileName(Melmedex.Core.DataModel.DataReference entity, string FileName, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new InputFileDataObjectEntityWriter(entity, project).FileName = FileName;
        }


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type InputFileDataObject and an interface of the project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public InputFileDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type InputFileDataObject, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }

    }

    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class InputFileDataObjectEntityWriter : InputFileDataObjectEntityReader
    {
        /// <summary>
        /// The wrapped project in writing form.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        /// <summary>
        /// Property setter. 
        /// </summary>
        public List<Melmedex.Core.DataModel.DataReference> Parameters
        {
            get { return base.Parameters; }
            set
            {
                var dico = new Dictionary<string, object>();
                dico.Add("Parameters", value);
                _project.SetProperties(_entity, dico);
            }
        }

        /// <summary>
        /// Property setter. 
        /// </summary>
        public string FileName
        {
            get { return base.FileName; }
            set
            {
                var dico = new Dictionary<string, object>();
                dico.Add("FileName", value);
                _project.SetProperties(_entity, dico);
            }
        }


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type InputFileDataObject and a project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public InputFileDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

    }
}
namespace Melmedex.MELMEDEX.DataModel
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReferenceFileDataObjectEntityReader
    {
        /// <summary>
        /// Type of the entity as a string (same string as the data model SPI).
        /// </summary>
        public const string TypeString = "ReferenceFileDataObject";

        /// <summary>
        /// The wrapped entity reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// The wrapped project.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;


        /// <summary>
        /// Property getter. 
        /// </summary>
        public string FileName
        {
            get { return (System.String) _project.GetProperty(_entity, "FileName"); }
        }

        /// <summary>
        /// Static getter. Nested properties must be referred as 'Foo.Bar'.
        /// </summary>
        public static string GetFileName(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ReferenceFileDataObjectEntityReader(entity, project).FileName;
        }

        /// <summary>
        /// Static setter. Nested properties must be referred as 'Foo.Bar'.
        /// </summary>
        public static void SetFileName(Melmedex.Core.DataModel.DataReference entity, string FileName, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ReferenceFileDataObjectEntityWriter(entity, project).FileName = FileName;
        }


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type ReferenceFileDataObject and an interface of the project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public ReferenceFileDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type ReferenceFileDataObject, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }

    }

    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReferenceFileDataObjectEntityWriter : ReferenceFileDataObjectEntityReader
    {
        /// <summary>
        /// The wrapped project in writing form.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        /// <summary>
        /// Property setter. 
        /// </summary>
        public string FileName
        {
            get { return base.FileName; }
            set
            {
                var dico = new Dictionary<string, object>();
                dico.Add("FileName", value);
                _project.SetProperties(_entity, dico);
            }
        }


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type ReferenceFileDataObject and a project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public ReferenceFileDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

    }
}
namespace Melmedex.MELMEDEX.DataModel
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResultsDataObjectEntityReader
    {
        /// <summary>
        /// Type of the entity as a string (same string as the data model SPI).
        /// </summary>
        public const string TypeString = "ResultsDataObject";

        /// <summary>
        /// The wrapped entity reference.
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        /// <summary>
        /// The wrapped project.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type ResultsDataObject and an interface of the project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public ResultsDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("Expected entity of type ResultsDataObject, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }

    }

    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResultsDataObjectEntityWriter : ResultsDataObjectEntityReader
    {
        /// <summary>
        /// The wrapped project in writing form.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;


        /// <summary>
        /// Constructor. The constructor needs a valid entity reference to an entity of type ResultsDataObject and a project in which the entity belongs.
        /// It throws an ArgumentException if the entity type is invalid.
        /// The project is used to fetch the real entity wrapped by the reference if needed.
        /// </summary>
        public ResultsDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

    }
}
