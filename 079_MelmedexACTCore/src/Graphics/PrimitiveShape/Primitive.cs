using Melmedex.ACT.Core.Math;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.Graphics.PrimitiveShape
{
    /// <summary>
    /// Abstract graphical primitive defined as a collection of Tessellation objects.
    /// </summary>
    public abstract class Primitive
    {
        /// <summary>
        /// Null means not yet computed or invalidated. It is rebuilt lazily by the Tesselations
        /// getter.
        /// </summary>
        private IList<Tessellation> _tesselations;

        protected Primitive()
        {
            _tesselations = null;
        }

        /// <summary>
        /// Get the tessellations needed to render the primitive as a graphical object.
        /// </summary>
        public IList<Tessellation> Tesselations
        {
            get
            {
                if (_tesselations == null)
                {
                    _tesselations = CalculateTessellations();
                }

                return _tesselations;
            }
        }

        public abstract IList<Tessellation> CalculateTessellations();

        /// <summary>
        /// Applies the assignment and raises the change only when the value really differs. Returns
        /// whether anything changed.
        /// </summary>
        protected bool TryChangeValue<T>(T oldValue, T newValue, Action assignment) where T : IComparable<T>, IConvertible
        {
            //We must have a special case to handle floating point numbers in order to minimize errors
            if (newValue is double || newValue is int)
            {
                // Only double and int values are range checked. Zero is allowed, and -1 throws
                // before anything is assigned.
                if (newValue.ToDouble(System.Globalization.CultureInfo.InvariantCulture) < 0)
                {
                    throw new ArgumentException("New value must be positive.");
                }

                // Check if value is really different
                if (System.Math.Abs(newValue.ToDouble(System.Globalization.CultureInfo.InvariantCulture) - oldValue.ToDouble(System.Globalization.CultureInfo.InvariantCulture)) < double.Epsilon)
                {
                    return false;
                }
            }
            else
            {
                if (newValue.CompareTo(oldValue) == 0)
                {
                    return false;
                }
            }

            assignment();
            OnChanged();
            return true;
        }

        protected bool TryChangeValue(Vector3D oldValue, Vector3D newValue, Action assignment)
        {
            // Exact comparison of each component with no tolerance. Vectors are never range
            // checked.
            bool isXequal = oldValue.X.Equals(newValue.X);
            bool isYequal = oldValue.Y.Equals(newValue.Y);
            bool isZequal = oldValue.Z.Equals(newValue.Z);

            if (!isXequal || !isYequal || !isZequal)
            {
                assignment();
                OnChanged();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Raised when the parameters of the primitive change.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Drops the cached tessellation so the next read rebuilds it.
        /// </summary>
        protected void OnChanged()
        {
            // No tessellation, no need for event.
            if (_tesselations == null)
            {
                return;
            }

            _tesselations = null;

            if (Changed != null)
            {
                Changed(this, new EventArgs());
            }
        }
    }
}
