/*
 * Holds a three-component vector together with one unit name and hands out each component as a
 * Quantity in that unit. The constructors differ only in where the vector comes from, and each
 * stores the unit as given.
 */
namespace LSDynaSolverExtension
{
    using Melmedex.Core.Units;
    using Melmedex.Math;

    public class QuantityVector3f
    {
        private Vector3f _internalObj;
        private readonly string _unit;

        public QuantityVector3f(float x, float y, float z, string unit)
        {
            this._internalObj = new Vector3f(x, y, z);
            this._unit = unit;
        }

        public QuantityVector3f(double[] coordinates, string unit)
        {
            this._internalObj = new Vector3f(coordinates);
            this._unit = unit;
        }

        public QuantityVector3f(float[] coordinates, string unit)
        {
            this._internalObj = new Vector3f(coordinates);
            this._unit = unit;
        }

        public QuantityVector3f(Vector2f vec2, string unit)
        {
            this._internalObj = new Vector3f(vec2);
            this._unit = unit;
        }
       
        public QuantityVector3f(Vector3f vec3, string unit)
        {
            this._internalObj = new Vector3f(vec3);
            this._unit = unit;
        }
        
        /// <summary>
        /// Each read builds a new Quantity from the current component and the stored unit, so all
        /// three components share the one unit.
        /// </summary>
        public Quantity X
        {
            get
            {
                return new Quantity(this._internalObj.X, this._unit);
            }
        }

        public Quantity Y
        {
            get
            {
                return new Quantity(this._internalObj.Y, this._unit);
            }
        }

        public Quantity Z
        {
            get
            {
                return new Quantity(this._internalObj.Z, this._unit);
            }
        }
    }
}
