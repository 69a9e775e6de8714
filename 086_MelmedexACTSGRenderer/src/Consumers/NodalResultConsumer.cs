/*
 * Turns a nodal result field into a contour drawn on the mesh. InternalExecute pairs each location
 * member, read as a node id, with the next field value into _values. It then creates the contour
 * through the scene's 3D factory with GetNodalValue as the value callback, which keeps reading
 * _values while the contour lives. After one finished execution, a property change re-runs Execute
 * when the AutoExecute input is true. Clear deletes the contour, drops the values and resets the
 * flag.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.FieldEngine.Core;

namespace Melmedex.ACT.SGRenderer.Consumers
{
    public class NodalResultConsumer : ActionInstance
    {
        private IMeshData _meshData;
        private SceneGraphComponentRenderer _component;
        private bool _wasEvaluated;
        private IGraphicsEntity _contourEntity;
        /// <summary>
        /// Node id to value. It is null before the first execution and after Clear, and then
        /// GetNodalValue returns Double.MaxValue.
        /// </summary>
        private Dictionary<int, double> _values;

        public NodalResultConsumer(SGActionDefinition definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
            _meshData = definition.Model.MeshData;
            _component = definition.Model.Component;
        }

        public void Clear()
        {
            if (_contourEntity != null)
            {
                _contourEntity.Visible = false;
                _contourEntity.Delete();
            }
            _values = null;
            _wasEvaluated = false;
        }

        public override void OnPropertyChanged(string name)
        {
            base.OnPropertyChanged(name);
            // Unboxing cast: AutoExecute must hold a bool or this throws.
            var autoExecute = (bool)GetInputValue("AutoExecute");
            if (_wasEvaluated)
            {
                if (autoExecute)
                {
                    // Only a consumer that has executed once re-runs, and InternalExecute sets the
                    // flag again at its end.
                    _wasEvaluated = false;
                    Execute();
                }
            }
        }

        protected override void InternalExecute()
        {
            var field = GetInputExpression("NodalField") as Field;
            var selection = field.Location;
            var members = selection.GetValue() as System.Collections.IEnumerable;
            var enumerator = members.GetEnumerator();
            var enum2 = (field.GetValue() as System.Collections.IEnumerable).GetEnumerator();
            _values = new Dictionary<int, double>();
            enumerator.Reset();
            enum2.Reset();
            // Node ids and values advance in step: members [1, 2] with values [10.0, 20.0] give
            // {1: 10.0, 2: 20.0}. A repeated node id makes Dictionary.Add throw.
            while (enumerator.MoveNext())
            {
                enum2.MoveNext();
                _values.Add(Convert.ToInt32(enumerator.Current), Convert.ToDouble(enum2.Current));
            }

            // The new contour is created before Clear, and the values GetNodalValue reads are
            // kept across Clear.
            var entity = (_component.Scene.Factory3D as GraphicsAPI.Factory3D).CreateNodalContour(_meshData, GetNodalValue, "Length", "m");
            if (_contourEntity != null)
            {
                var values = _values;
                Clear();
                _values = values;
            }
            _contourEntity = entity;
            _wasEvaluated = true;
        }

        protected double GetNodalValue(int id)
        {
            if (_values == null)
            {
                return Double.MaxValue;
            }
            var curValue = Double.MaxValue;
            // A miss writes 0 into curValue, so Double.MaxValue is restored below.
            if (!_values.TryGetValue(id, out curValue))
            {
                curValue = Double.MaxValue;
            }
            return curValue;
        }
    }
}
