namespace LSDynaSolverExtension.FEM
{
    using System.Collections.Generic;

    /// <summary>
    /// FEM Material used to define elements
    /// </summary>
    public abstract class Material : DatabaseEntity
    {
        /// <summary>
        /// Curves holds the associated curve list and is created once per material. Callers add to
        /// this list rather than replacing it, because it has no setter.
        /// </summary>
        private Curve _curve = null;
        /// <summary>
        /// Associated curves
        /// </summary>
        public List<Curve> Curves
        {
            get
            {
                return _curves;
            }
        }

        private List<Curve> _curves = new List<Curve>();

        protected Material()
        {
        }

    }
}
