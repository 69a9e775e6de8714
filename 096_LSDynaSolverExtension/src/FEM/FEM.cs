/*
 * Provides a base for database objects that carry a numeric ID, and a part base whose material,
 * section, hourglass and equation-of-state references each keep a paired numeric ID in step.
 * Setting one of the four reference properties stores the object and then calls the matching
 * abstract Update method, so that a subclass copies the new object's ID into its own field. The
 * abstract ID getters expose those fields.
 */
using LSDynaSolverExtension.KeyWords.Hourglass;

namespace LSDynaSolverExtension.FEM
{
    public abstract class DatabaseEntity
    {
        /// <summary>
        /// The setter is internal, so code outside this assembly can read the ID but not assign it.
        /// The parameterless constructor leaves it at 0.
        /// </summary>
        public long ID { get; internal set; }

        internal DatabaseEntity()
        {
            ID = 0;
        }

        internal DatabaseEntity(long id)
        {
            ID = id;
        }
    }

    public abstract class FEMPart : DatabaseEntity
    {
        private Material _material;
        private Property _property;
        private FemHourglass _hourglass;
        private EquationOfState _equationOfState;

        protected abstract long MaterialId { get; }

        protected abstract long PropertyId { get; }

        protected abstract long HourglassId { get; }

        protected abstract long EquationOfStateId { get; }

        protected abstract void UpdateMaterialId();

        protected abstract void UpdatePropertyId();

        protected abstract void UpdateHourglassId();

        protected abstract void UpdateEosId();

        public Material Material
        {
            get { return _material; }
            set
            {
                // The field is stored before the update call because the subclass reads the new
                // value back through this getter to derive its ID.
                _material = value;
                UpdateMaterialId();
            }
        }

        public Property Section
        {
            get { return _property; }
            set
            {
                _property = value;
                UpdatePropertyId();
            }
        }

        public FemHourglass Hourglass
        {
            get { return _hourglass; }
            set
            {
                _hourglass = value;
                UpdateHourglassId();
            }
        }

        public EquationOfState EquationOfState
        {
            get { return _equationOfState; }
            set
            {
                _equationOfState = value;
                UpdateEosId();
            }
        }

        protected FEMPart()
        {               
        }
    }
}
