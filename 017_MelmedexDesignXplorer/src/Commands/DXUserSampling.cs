/*
 * Presents a sampling to user code through IUserSampling. The parameter limits and the LogFile
 * flag are read and written straight through to the SimSampling given to the constructor. The four
 * Defined counts are read-only values taken from the DXSampling. This lets each Maximum limit be
 * read next to the count actually defined for the same parameter kind.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.API.Sampling;

namespace Melmedex.DesignXplorer.Commands
{
    public class DXUserSampling : UserEntity, IUserSampling
    {
        private readonly DXSampling _dxSampling;

        public DXUserSampling(SimSampling sampling, DXSampling dxSampling) : base(sampling)
        {
            _dxSampling = dxSampling;
        }

        /// <summary>
        /// Hides UserEntity.Entity with a SimSampling view. Every pass-through property casts
        /// through here.
        /// </summary>
        protected SimSampling Entity { get { return (SimSampling) base.Entity; } }

        /// <summary>
        /// Written directly to the entity with no range check.
        /// </summary>
        public int MaximumNumberOfInputParameters
        {
            get { return Entity.MaximumNumberOfInputParameters; }
            set { Entity.MaximumNumberOfInputParameters = value; }
        }

        public int MaximumNumberOfDoubleParameters
        {
            get { return Entity.MaximumNumberOfDoubleParameters; }
            set { Entity.MaximumNumberOfDoubleParameters = value; }
        }

        public int MaximumNumberOfDoubleListParameters
        {
            get { return Entity.MaximumNumberOfDoubleListParameters; }
            set { Entity.MaximumNumberOfDoubleListParameters = value; }
        }

        public int MaximumNumberOfIntegerListParameters
        {
            get { return Entity.MaximumNumberOfIntegerListParameters; }
            set { Entity.MaximumNumberOfIntegerListParameters = value; }
        }

        public bool LogFile
        {
            get { return Entity.LogFile; }
            set { Entity.LogFile = value; }
        }

        /// <summary>
        /// Read from DXSampling on every access and never set here. A DXSampling fresh from its
        /// constructor reports zero for all four counts.
        /// </summary>
        public int NumberOfInputParametersDefined => _dxSampling.NumberOfInputParametersDefined;

        public int NumberOfDoubleParametersDefined => _dxSampling.NumberOfDoubleParametersDefined;

        public int NumberOfDoubleListParametersDefined => _dxSampling.NumberOfDoubleListParametersDefined;

        public int NumberOfIntegerListParametersDefined => _dxSampling.NumberOfIntegerListParametersDefined;
    }
}
