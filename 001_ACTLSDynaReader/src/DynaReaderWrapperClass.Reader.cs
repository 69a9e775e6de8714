using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Post;

namespace ACTLSDynaReader
{
    public partial class DynaReaderWrapperClass
    {
        /// <summary>
        /// The directory the native reader was opened on; a new SolverFilesDirectory reopens it.
        /// </summary>
        string _opened_directory;

        /// <summary>
        /// The state times of the d3plot family, read once per directory.
        /// </summary>
        public virtual double[] TimeSteps
        {
            get
            {
                if (_time_steps.Count == 0 && OpenReader())
                {
                    unsafe
                    {
                        int count = NativeMethods.DataCenterStateCount(_dc);
                        for (int state = 0; state < count; state++)
                            _time_steps.Add(NativeMethods.DataCenterStateTime(_dc, state));
                    }
                }
                return _time_steps.ToArray();
            }
        }

        /// <summary>
        /// Values of one node or element at a 0-based step, converted to SI by the unit factors.
        /// Empty for a step or result that is not on file.
        /// </summary>
        public virtual double[] GetValues(int step, string resultName, int entityId)
        {
            var buffer = _scalar;
            var type = GetResultType(resultName);
            if (type == ResultTypeEnum.Vector)
                buffer = _vector;
            else if (type == ResultTypeEnum.Tensor)
                buffer = _tensor;

            int count = 0;
            if (OpenReader())
            {
                unsafe
                {
                    count = NativeMethods.DataCenterGetValues(_dc, step, resultName, entityId, buffer);
                }
            }
            double factor = UnitFactor(resultName);
            var values = new double[count];
            for (int i = 0; i < count; i++)
                values[i] = buffer[i] * factor;
            return values;
        }

        double UnitFactor(string resultName)
        {
            switch (ComponentUnit(resultName, null))
            {
                case "Length":
                case "Velocity":
                case "Acceleration":
                    return _unit_length_factor;
                case "Stress":
                    return _pressure_factor;
                case "Force":
                    return _force_factor;
                case "Moment":
                    return _moment_factor;
            }
            return 1.0;
        }

        /// <summary>
        /// Opens the native reader on SolverFilesDirectory unless it is open there already.
        /// False when the directory holds no d3plot family.
        /// </summary>
        unsafe bool OpenReader()
        {
            if (_dc != null && _opened_directory == _solver_files_directory)
                return true;
            ReleaseNativeResources();
            _reader = NativeMethods.ReaderOpen(_solver_files_directory);
            if (_reader == null)
                return false;
            _dc = NativeMethods.ReaderReadStates(_reader);
            _opened_directory = _solver_files_directory;
            return true;
        }

        unsafe void ReleaseNativeResources()
        {
            if (_dc != null)
            {
                NativeMethods.DataCenterDestroy(_dc);
                NativeMethods.Delete(_dc);
                _dc = null;
            }
            if (_reader != null)
            {
                NativeMethods.ReaderDestroy(_reader);
                NativeMethods.Delete(_reader);
                _reader = null;
            }
            _opened_directory = null;
        }
    }
}
