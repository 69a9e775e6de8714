/*
 * Base for load-data objects holding one SharedLoadData reference; Data and SharedData read
 * through it, so objects built on one shared instance see the same parse state.
 */
namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public abstract class MatMLDataBase
    {
        protected SharedLoadData _sharedData;

        internal MatMLDataBase(SharedLoadData sharedData)
        {
            _sharedData = sharedData;
        }

        public virtual MatMLSaxData Data
        {
            get { return _sharedData.Data; }
        }

        public virtual SharedLoadData SharedData
        {
            get { return _sharedData; }
        }
    }
}
