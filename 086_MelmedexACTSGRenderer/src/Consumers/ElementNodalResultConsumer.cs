/*
 * Turns an element-nodal result field into a contour drawn on the mesh. InternalExecute reads the
 * field's location members in pairs of element id and node id, and matches each pair with the next
 * field value into _values. It then creates the contour through the scene's 3D factory with
 * GetElemNodeValue as the value callback, so the contour reads _values for as long as it lives.
 * Once an execution has finished, a property change re-runs Execute when the AutoExecute input is
 * true. Clear deletes the contour and drops the values.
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
    public class ElementNodalResultConsumer : ActionInstance
    {
        private IMeshData _meshData;
        private SceneGraphComponentRenderer _component;
        private bool _wasEvaluated;
        private IGraphicsEntity _contourEntity;
        /// <summary>
        /// Keyed by (element id, node id). It is null before the first execution and after Clear,
        /// and then the callback returns Double.MaxValue for every pair.
        /// </summary>
        private Dictionary<Tuple<int, int>, double> _values;

        public ElementNodalResultConsumer(SGActionDefinition definition, int id, string workflowName)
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
            // Unboxing cast: the AutoExecute input must hold a bool or this throws.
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
            var field = GetInputExpression("ElementNodalField") as Field;
            var selection = field.Location;
            var members = selection.GetValue() as System.Collections.IEnumerable;
            var enumerator = members.GetEnumerator();
            var enum2 = (field.GetValue() as System.Collections.IEnumerable).GetEnumerator();
            _values = new Dictionary<Tuple<int, int>, double>();
            enumerator.Reset();
            enum2.Reset();
            // Each pass consumes two location members and one field value: members [5, 12, 5, 13]
            // with values [1.0, 2.0] give (5,12)=1.0 and (5,13)=2.0. A repeated pair makes
            // Dictionary.Add throw.
            while(enumerator.MoveNext())
            {
                var elementNodeId = Convert.ToInt32(enumerator.Current);
                enumerator.MoveNext();
                var nodeId = Convert.ToInt32(enumerator.Current);
                enum2.MoveNext();
                _values.Add(new Tuple<int, int>(elementNodeId, nodeId), Convert.ToDouble(enum2.Current));
            }

            // The new contour is created before Clear, and the values that GetElemNodeValue
            // reads are kept across Clear.
            var entity = (_component.Scene.Factory3D as GraphicsAPI.Factory3D).CreateElementNodalContour(_meshData, GetElemNodeValue, "Length", "m");
            if (_contourEntity != null)
            {
                var values = _values;
                Clear();
                _values = values;
            }
            _contourEntity = entity;
            _wasEvaluated = true;
        }
        
        protected double GetElemNodeValue(int elementId, int nodeId)
        {
            if (_values == null)
            {
                return Double.MaxValue;
            }

            var curValue = Double.MaxValue;
            // On a miss TryGetValue sets curValue to 0, so the fallback is reassigned to keep
            // Double.MaxValue for pairs without a value.
            if (!_values.TryGetValue(new Tuple<int, int>(elementId, nodeId), out curValue))
            {
                curValue = Double.MaxValue;
            }
            return curValue;
        }
    }
}
