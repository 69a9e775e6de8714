/*
 * Turns an elemental result field into a contour drawn on the mesh, with one value per element.
 * InternalExecute pairs each location member, read as an element id, with the next field value
 * into _values. It then creates the contour through the scene's 3D factory with GetElementValue as
 * the callback, so the contour keeps reading _values. After one finished execution, a property
 * change re-runs Execute when the AutoExecute input is true. Clear deletes the contour and drops
 * the values.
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
    public class ElementalResultConsumer : ActionInstance
    {
        private IMeshData _meshData;
        private SceneGraphComponentRenderer _component;
        private bool _wasEvaluated;
        private IGraphicsEntity _contourEntity;
        /// <summary>
        /// Element id to value. It is null before the first execution and after Clear.
        /// </summary>
        private Dictionary<int, double> _values;

        public ElementalResultConsumer(SGActionDefinition definition, int id, string workflowName)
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
            var field = GetInputExpression("ElementalField") as Field;
            var selection = field.Location;
            var members = selection.GetValue() as System.Collections.IEnumerable;
            var enumerator = members.GetEnumerator();
            var enum2 = (field.GetValue() as System.Collections.IEnumerable).GetEnumerator();
            _values = new Dictionary<int, double>();
            enumerator.Reset();
            enum2.Reset();
            // Members and values advance together: members [3, 7] with values [0.5, 1.5] give {3:
            // 0.5, 7: 1.5}. A repeated element id makes Dictionary.Add throw.
            while (enumerator.MoveNext())
            {
                enum2.MoveNext();
                _values.Add(Convert.ToInt32(enumerator.Current), Convert.ToDouble(enum2.Current));
            }

            // The contour is created before the old one is cleared, and the values the new
            // contour reads through GetElementValue are kept across Clear.
            var entity = (_component.Scene.Factory3D as GraphicsAPI.Factory3D).CreateElementalContour(_meshData, GetElementValue, "Length", "m");
            if (_contourEntity != null)
            {
                var values = _values;
                Clear();
                _values = values;
            }
            _contourEntity = entity;
            _wasEvaluated = true;
        }

        /// <summary>
        /// Double.MaxValue stands for no value, both when _values is null and when the element id
        /// is absent.
        /// </summary>
        protected double GetElementValue(int id)
        {
            if (_values == null)
            {
                return Double.MaxValue;
            }
            var curValue = Double.MaxValue;
            // TryGetValue writes 0 on a miss, so Double.MaxValue is restored below.
            if (!_values.TryGetValue(id, out curValue))
            {
                curValue = Double.MaxValue;
            }
            return curValue;
        }
    }
}
