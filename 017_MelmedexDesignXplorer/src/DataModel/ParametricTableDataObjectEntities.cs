using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.CodeGeneration;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParametricTableDataObjectEntityReader
    {
        public const string TypeString = "ParametricTableDataObject";

        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public ParametricTableDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type ParametricTableDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        public int DimCol
        {
            get
            {
                return (int)_project.GetProperty(_entity, "DimCol");
            }
        }

        public int DimRow
        {
            get
            {
                return (int)_project.GetProperty(_entity, "DimRow");
            }
        }

        public object InitialObject
        {
            get
            {
                return _project.GetProperty(_entity, "InitialObject");
            }
        }

        public bool IsUpToDate
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "IsUpToDate");
            }
        }

        public bool OutputValuesEditable
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "OutputValuesEditable");
            }
        }

        public bool HasUpdateOrder
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "HasUpdateOrder");
            }
        }

        public double MaxUpdateOrder
        {
            get
            {
                return (double)_project.GetProperty(_entity, "MaxUpdateOrder");
            }
        }



        public static int GetDimCol(DataReference entity, IReadDataModel project)
        {
            return new ParametricTableDataObjectEntityReader(entity, project).DimCol;
        }

        public static void SetDimCol(DataReference entity, int DimCol, Project project)
        {
            new ParametricTableDataObjectEntityWriter(entity, project).DimCol = DimCol;
        }

        public static int GetDimRow(DataReference entity, IReadDataModel project)
        {
            return new ParametricTableDataObjectEntityReader(entity, project).DimRow;
        }

        public static void SetDimRow(DataReference entity, int DimRow, Project project)
        {
            new ParametricTableDataObjectEntityWriter(entity, project).DimRow = DimRow;
        }

        public static object GetInitialObject(DataReference entity, IReadDataModel project)
        {
            return new ParametricTableDataObjectEntityReader(entity, project).InitialObject;
        }

        public static void SetInitialObject(DataReference entity, object InitialObject, Project project)
        {
            new ParametricTableDataObjectEntityWriter(entity, project).InitialObject = InitialObject;
        }

        public static bool GetIsUpToDate(DataReference entity, IReadDataModel project)
        {
            return new ParametricTableDataObjectEntityReader(entity, project).IsUpToDate;
        }

        public static void SetIsUpToDate(DataReference entity, bool IsUpToDate, Project project)
        {
            new ParametricTableDataObjectEntityWriter(entity, project).IsUpToDate = IsUpToDate;
        }

        public static bool GetOutputValuesEditable(DataReference entity, IReadDataModel project)
        {
            return new ParametricTableDataObjectEntityReader(entity, project).OutputValuesEditable;
        }

        public static void SetOutputValuesEditable(DataReference entity, bool OutputValuesEditable, Project project)
        {
            new ParametricTableDataObjectEntityWriter(entity, project).OutputValuesEditable = OutputValuesEditable;
        }

        public static bool GetHasUpdateOrder(DataReference entity, IReadDataModel project)
        {
            return new ParametricTableDataObjectEntityReader(entity, project).HasUpdateOrder;
        }

        public static void SetHasUpdateOrder(DataReference entity, bool HasUpdateOrder, Project project)
        {
            new ParametricTableDataObjectEntityWriter(entity, project).HasUpdateOrder = HasUpdateOrder;
        }

        public static double GetMaxUpdateOrder(DataReference entity, IReadDataModel project)
        {
            return new ParametricTableDataObjectEntityReader(entity, project).MaxUpdateOrder;
        }

        public static void SetMaxUpdateOrder(DataReference entity, double MaxUpdateOrder, Project project)
        {
            new ParametricTableDataObjectEntityWriter(entity, project).MaxUpdateOrder = MaxUpdateOrder;
        }

    }

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParametricTableDataObjectEntityWriter : ParametricTableDataObjectEntityReader
    {
        private readonly Project _project;
        public ParametricTableDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        public new int DimCol
        {
            get => base.DimCol;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "DimCol", value } });
            }
        }

        public new int DimRow
        {
            get => base.DimRow;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "DimRow", value } });
            }
        }

        public new object InitialObject
        {
            get => base.InitialObject;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "InitialObject", value } });
            }
        }

        public new bool IsUpToDate
        {
            get => base.IsUpToDate;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "IsUpToDate", value } });
            }
        }

        public new bool OutputValuesEditable
        {
            get => base.OutputValuesEditable;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "OutputValuesEditable", value } });
            }
        }

        public new bool HasUpdateOrder
        {
            get => base.HasUpdateOrder;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "HasUpdateOrder", value } });
            }
        }

        public new double MaxUpdateOrder
        {
            get => base.MaxUpdateOrder;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "MaxUpdateOrder", value } });
            }
        }

    }
}
