using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Melmedex.DesignXplorer.RomApi
{
    /// <summary>
    /// Static P/Invoke layer over the native library. Each native entry returns a pointer to a
    /// native exception, where zero means success. The public methods turn that pointer into a
    /// managed Exception through ThrowIfException.
    /// </summary>
    public static class Wrapper
    {
        /// <summary>
        /// The name is resolved by the platform loader when the first call is made. A missing
        /// library therefore surfaces at that first call, not at load time.
        /// </summary>
        private const string ROM_API_DLL_NAME = "RomApi.dll";

        #region DLL API Methods calls

        /// <summary>
        /// CreateProject
        /// </summary>
        /// <param name="outiproject"></param>
        /// <returns></returns>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "CreateNewProject")]
        private static extern IntPtr _CreateNewProject(out IntPtr outiproject);

        /// <summary>
        /// Deletes the given project.
        /// </summary>
        /// <param name="iproject">Pointer to project to delete</param>
        /// <returns></returns>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "DeleteProject")]
        private static extern IntPtr _DeleteProject(IntPtr iproject);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetProjectFieldsCount")]
        private static extern IntPtr _GetProjectFieldsCount(IntPtr iproject, out int count);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetProjectFieldId")]
        private static extern IntPtr _GetProjectFieldId(IntPtr iproject, int it, out IntPtr id);

        /// <summary>
        /// The string id is marshalled with the default P/Invoke charset. The returned id strings
        /// are read as ANSI, so both sides must agree on a narrow encoding.
        /// </summary>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetProjectField")]
        private static extern IntPtr _GetProjectField(IntPtr iproject, string id, out IntPtr ifield);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetProjectParametersCount")]
        private static extern IntPtr _GetProjectParametersCount(IntPtr iproject, out int count);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetProjectParameterId")]
        private static extern IntPtr _GetProjectParameterId(IntPtr iproject, int it, out IntPtr id);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetProjectParameter")]
        private static extern IntPtr _GetProjectParameter(IntPtr iproject, string id, out IntPtr parameter);

        /// <summary>
        /// Initializes project from .rom file.
        /// </summary>
        /// <param name="iproject">Pointer to project object.</param>
        /// <param name="folderPath">Path to folder containing project data.</param>
        /// <returns></returns>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "InitProject")]
        private static extern IntPtr _InitProject(IntPtr iproject, string folderPath);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldCaption")]
        private static extern IntPtr _GetFieldCaption(IntPtr ifield, out IntPtr caption);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldComponentCaption")]
        private static extern IntPtr _GetFieldComponentCaption(IntPtr ifield, int id, out IntPtr caption);

        /// <summary>
        /// The returned iresult is native memory that must be passed to UnlockResult once its
        /// values have been copied.
        /// </summary>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldComponentValuesAsResult")]
        private static extern IntPtr _GetFieldComponentValuesAsResult(IntPtr ifield, IntPtr iparameterValues, int compId,
            out IntPtr iresult);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldDim")]
        private static extern IntPtr _GetFieldDim(IntPtr ifield, out int fieldDim);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldId")]
        private static extern IntPtr _GetFieldId(IntPtr ifield, out IntPtr id);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldMagnitudeAsResult")]
        private static extern IntPtr _GetFieldMagnitudeAsResult(IntPtr ifield, IntPtr iparameterValues, out IntPtr iresult);
        
        /// <summary>
        /// This extern is public, unlike the others, so callers can reach the raw native call and
        /// skip ThrowIfException.
        /// </summary>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldMeshSupportSize")]
        public static extern IntPtr _GetFieldMeshSupportSize(IntPtr ifield, out int meshSupportSize);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldQuantity")]
        private static extern IntPtr _GetFieldQuantity(IntPtr ifield, out IntPtr quantity);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldRomFilePath")]
        private static extern IntPtr _GetFieldRomFilePath(IntPtr ifield, out IntPtr romFilePath);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldUnit")]
        private static extern IntPtr _GetFieldUnit(IntPtr ifield, out IntPtr unit);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetFieldValuesAsResult")]
        private static extern IntPtr _GetFieldValuesAsResult(IntPtr ifield, IntPtr iparameterValues, out IntPtr iresult);

        /// <summary>
        /// A bool out parameter is marshalled as a 4-byte Win32 BOOL by default. The native side
        /// must write a value of that width.
        /// </summary>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "IsVectorField")]
        private static extern IntPtr _IsVectorField(IntPtr ifield, out bool isVectorField);
        
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetParameterCaption")]
        private static extern IntPtr _GetParameterCaption(IntPtr iparam, out IntPtr caption);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetParameterId")]
        private static extern IntPtr _GetParameterId(IntPtr iparam, out IntPtr id);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetParameterMaxValue")]
        private static extern IntPtr _GetParameterMaxValue(IntPtr iparam, out double maxValue);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetParameterMinValue")]
        private static extern IntPtr _GetParameterMinValue(IntPtr iparam, out double minValue);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetParameterQuantity")]
        private static extern IntPtr _GetParameterQuantity(IntPtr iparam, out IntPtr quantity);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetParameterUnit")]
        private static extern IntPtr _GetParameterUnit(IntPtr iparam, out IntPtr unit);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "CreateNewParameterValues")]
        private static extern IntPtr _CreateNewParameterValues(IntPtr iproject, out IntPtr values);

        /// <summary>
        /// Creates a copy of parameter values.
        /// </summary>
        /// <param name="iparameterValues">Pointer to parameter values.</param>
        /// <param name="valuesCopy">Pointer to parameter values copy.</param>
        /// <returns></returns>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "CreateNewParameterValuesCopy")]
        private static extern IntPtr _CreateNewParameterValuesCopy(IntPtr iparameterValues, out IntPtr valuesCopy);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetParameterValue")]
        private static extern IntPtr _GetParameterValue(IntPtr iparameterValues, string paramId, out double value);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "SetParameterValue")]
        private static extern IntPtr _SetParameterValue(IntPtr iparameterValues, string paramId, double value);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "DeleteParameterValues")]
        private static extern IntPtr _DeleteParameterValues(IntPtr iparameterValues);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetResultSize")]
        private static extern IntPtr _GetResultSize(IntPtr iresult, out int resultSize);

        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetResultValue")]
        private static extern IntPtr _GetResultValue(IntPtr iresult, out IntPtr vec);

        /// <summary>
        /// Releases the memory allocated for given result.
        /// </summary>
        /// <param name="iresult">Pointer to result.</param>
        /// <returns></returns>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "UnlockResult")]
        private static extern IntPtr _UnlockResult(IntPtr iresult);

        /// <summary>
        /// Releases the memory allocated for given exception.
        /// </summary>
        /// <param name="exception">Pointer to exception.</param>
        /// <returns></returns>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "DeleteException")]
        private static extern void DeleteException(IntPtr exception);

        /// <summary>
        /// Obtains a short description of exception.
        /// </summary>
        /// <param name="exception">Pointer to exception.</param>
        /// <param name="description">Pointer to string description.</param>
        [DllImport(ROM_API_DLL_NAME, EntryPoint = "GetExceptionDescription")]
        private static extern void _GetExceptionDescription(IntPtr exception, out IntPtr description);

        #endregion

        #region API

        public static IntPtr CreateNewProject()
        {
            IntPtr p1;
            ThrowIfException(_CreateNewProject(out p1));
            return p1;
        }

        public static void DeleteProject(IntPtr iproject)
        {
            ThrowIfException(_DeleteProject(iproject));
        }

        public static int GetProjectFieldsCount(IntPtr iproject)
        {
            int p1;
            ThrowIfException(_GetProjectFieldsCount(iproject, out p1));
            return p1;
        }

        public static string GetProjectFieldId(IntPtr iproject, int it)
        {
            IntPtr p1;
            ThrowIfException(_GetProjectFieldId(iproject, it, out p1));
            // The native string is copied into a managed string here. The managed side never frees
            // p1.
            return Marshal.PtrToStringAnsi(p1);
        }

        public static IntPtr GetProjectField(IntPtr iproject, string id)
        {
            IntPtr p1;
            ThrowIfException(_GetProjectField(iproject, id, out p1));
            return p1;
        }

        public static int GetProjectParametersCount(IntPtr iproject)
        {
            int p1;
            ThrowIfException(_GetProjectParametersCount(iproject, out p1));
            return p1;
        }

        public static string GetProjectParameterId(IntPtr iproject, int it)
        {
            IntPtr p1;
            ThrowIfException(_GetProjectParameterId(iproject, it, out p1));
            return Marshal.PtrToStringAnsi(p1);
        }

        public static IntPtr GetProjectParameter(IntPtr iproject, string id)
        {
            IntPtr p1;
            ThrowIfException(_GetProjectParameter(iproject, id, out p1));
            return p1;
        }

        public static void InitProject(IntPtr iproject, string folderPath)
        {
            ThrowIfException(_InitProject(iproject, folderPath));
        }

        public static string GetFieldCaption(IntPtr ifield)
        {
            IntPtr p1;
            ThrowIfException(_GetFieldCaption(ifield, out p1));
            return PtrToWideStringAuto(p1);
        }

        public static string GetFieldComponentCaption(IntPtr ifield, int id)
        {
            IntPtr p1;
            // The returned exception pointer is checked here, like the other getters. A native
            // failure on this call raises a managed exception before the out pointer is read.
            ThrowIfException(_GetFieldComponentCaption(ifield, id, out p1));
            return PtrToWideStringAuto(p1);
        }

        /// <summary>
        /// Gets the field component values.
        /// </summary>
        /// <param name="ifield">Pointer to field.</param>
        /// <param name="iparameterValues">Pointer to parameterValues.</param>
        /// <param name="compId">Whether the x, y or z component of fields is required (0, 1, or 2).</param>
        /// <returns>Double vector representing the field's component value.</returns>
        public static double[] GetFieldComponentValues(IntPtr ifield, IntPtr iparameterValues, int compId)
        {
            // The size is read before evaluation. It sets how many doubles are copied, so it must
            // match the number of values the native result holds.
            int meshSupportSize = GetFieldMeshSupportSize(ifield);
            IntPtr iresult;
            ThrowIfException(_GetFieldComponentValuesAsResult(ifield, iparameterValues, compId, out iresult));
            IntPtr sourcePtr;
            // This call uses the raw extern plus ThrowIfException, which is the same thing the
            // private GetResultValue helper does.
            ThrowIfException(_GetResultValue(iresult, out sourcePtr));
            // The array length equals the mesh support size. For example, 1200 nodes allocate 1200
            // doubles and copy 9600 bytes.
            double[] vec = new double[meshSupportSize];
            // The values must be copied before UnlockResult, because sourcePtr points into memory
            // owned by the native result.
            Marshal.Copy(sourcePtr, vec, 0, meshSupportSize);
            // If the copy or any check above throws, this line is skipped and iresult is never
            // unlocked.
            UnlockResult(iresult);
            return vec;
        }

        public static int GetFieldDim(IntPtr ifield)
        {
            int p1;
            ThrowIfException(_GetFieldDim(ifield, out p1));
            return p1;
        }

        public static string GetFieldId(IntPtr ifield)
        {
            IntPtr p1;
            ThrowIfException(_GetFieldId(ifield, out p1));
            return Marshal.PtrToStringAnsi(p1);
        }

        /// <summary>
        /// Gets the field magnitude.
        /// </summary>
        /// <param name="ifield">Pointer to field.</param>
        /// <param name="iparameterValues">Pointer to parameter values.</param>
        /// <returns>Double vector representing the field's magnitude.</returns>
        public static double[] GetFieldMagnitude(IntPtr ifield, IntPtr iparameterValues)
        {
            int meshSupportSize = GetFieldMeshSupportSize(ifield);
            IntPtr iresult;
            ThrowIfException(_GetFieldMagnitudeAsResult(ifield, iparameterValues, out iresult));
            // Magnitude follows the same order as the component path: evaluate, take the value
            // pointer, copy MeshSupportSize doubles, then unlock.
            IntPtr sourcePtr = GetResultValue(iresult);
            double[] vec = new double[meshSupportSize];
            // This assumes the magnitude result holds exactly MeshSupportSize doubles, one per
            // node.
            Marshal.Copy(sourcePtr, vec, 0, meshSupportSize);
            UnlockResult(iresult);
            return vec;
        }

        /// <summary>
        /// Gets integer value representing the vector size of given field.
        /// </summary>
        /// <param name="ifield">Pointer to field.</param>
        /// <returns>Mesh support vector size.</returns>
        public static int GetFieldMeshSupportSize(IntPtr ifield)
        {
            int meshSupportSize;
            ThrowIfException(_GetFieldMeshSupportSize(ifield, out meshSupportSize));
            return meshSupportSize;
        }

        /// <summary>
        /// Gets the field's quantity
        /// </summary>
        /// <param name="ifield">Pointer to field</param>
        /// <returns>Field's quantity</returns>
        public static string GetFieldQuantity(IntPtr ifield)
        {
            IntPtr p1;
            ThrowIfException(_GetFieldQuantity(ifield, out p1));
            return Marshal.PtrToStringAnsi(p1);
        }

        /// <summary>
        /// Gets the field's ROM file path
        /// </summary>
        /// <param name="ifield">Pointer to field</param>
        /// <returns>Field's ROM file path</returns>
        public static string GetFieldRomFilePath(IntPtr ifield)
        {
            IntPtr p1;
            ThrowIfException(_GetFieldRomFilePath(ifield, out p1));
            return Marshal.PtrToStringAnsi(p1);
        }

        /// <summary>
        /// Gets the field's unit
        /// </summary>
        /// <param name="ifield">Pointer to field</param>
        /// <returns>Field's unit</returns>
        public static string GetFieldUnit(IntPtr ifield)
        {
            IntPtr p1;
            ThrowIfException(_GetFieldUnit(ifield, out p1));
            return Marshal.PtrToStringAnsi(p1);
        }
        
        /// <summary>
        /// Gets the field component values.
        /// </summary>
        /// <param name="ifield">Pointer to field</param>
        /// <param name="iparameterValues">Pointer to parameterValues.</param>
        public static double[] GetFieldValues(IntPtr ifield, IntPtr iparameterValues)
        {
            // The copy covers MeshSupportSize doubles only, even though the wrapper exposes
            // GetResultSize. Values beyond that count are not read.
            int meshSupportSize = GetFieldMeshSupportSize(ifield);
            IntPtr iresult;
            ThrowIfException(_GetFieldValuesAsResult(ifield, iparameterValues, out iresult));
            IntPtr sourcePtr = GetResultValue(iresult);
            double[] vec = new double[meshSupportSize];
            // The copy length comes from the field, not from the result. The native buffer must
            // hold at least meshSupportSize doubles.
            Marshal.Copy(sourcePtr, vec, 0, meshSupportSize);
            UnlockResult(iresult);
            return vec;
        }
        /// <summary>
        /// This is false whenever the native side reports false. A native error throws instead of
        /// returning false.
        /// </summary>
        public static bool IsVectorField(IntPtr ifield)
        {
            bool p1;
            ThrowIfException(_IsVectorField(ifield, out p1));
            return p1;
        }
        /// <summary>
        /// Gets the caption of given project parameter.
        /// </summary>
        /// <param name="iparam">Pointer to parameter.</param>
        /// <returns>The parameter's caption.</returns>
        public static string GetParameterCaption(IntPtr iparam)
        {
            IntPtr p1;
            ThrowIfException(_GetParameterCaption(iparam, out p1));
            // Captions go through the platform-aware reader, while ids, units and quantities are
            // read as ANSI strings.
            return PtrToWideStringAuto(p1);
        }

        public static string GetParameterId(IntPtr iparam)
        {
            IntPtr p1;
            ThrowIfException(_GetParameterId(iparam, out p1));
            return Marshal.PtrToStringAnsi(p1);
        }

        /// <summary>
        /// Gets the parameter max value.
        /// </summary>
        /// <param name="iparam">Pointer to parameter.</param>
        /// <returns>Max value</returns>
        public static double GetParameterMaxValue(IntPtr iparam)
        {
            double p1;
            ThrowIfException(_GetParameterMaxValue(iparam, out p1));
            return p1;
        }

        /// <summary>
        /// Gets the parameter min value.
        /// </summary>
        /// <param name="iparam">Pointer to parameter.</param>
        /// <returns>Min value</returns>
        public static double GetParameterMinValue(IntPtr iparam)
        {
            double p1;
            ThrowIfException(_GetParameterMinValue(iparam, out p1));
            return p1;
        }

        /// <summary>
        /// Gets the parameter quantity.
        /// </summary>
        /// <param name="iparam">Pointer to parameter.</param>
        /// <returns>Quantity value</returns>
        public static string GetParameterQuantity(IntPtr iparam)
        {
            IntPtr p1;
            ThrowIfException(_GetParameterQuantity(iparam, out p1));
            return Marshal.PtrToStringAnsi(p1);
        }

        /// <summary>
        /// Gets the parameter unit.
        /// </summary>
        /// <param name="iparam">Pointer to parameter.</param>
        /// <returns>Unit</returns>
        public static string GetParameterUnit(IntPtr iparam)
        {
            IntPtr p1;
            ThrowIfException(_GetParameterUnit(iparam, out p1));
            return Marshal.PtrToStringAnsi(p1);
        }

        /// <summary>
        /// Creates the parameter values.
        /// </summary>
        /// <param name="iproject">Pointer to project.</param>
        /// <returns>Pointer to parameter values</returns>
        public static IntPtr CreateNewParameterValues(IntPtr iproject)
        {
            IntPtr p1;
            ThrowIfException(_CreateNewParameterValues(iproject, out p1));
            return p1;
        }

        /// <summary>
        /// Creates a copy of parameter values.
        /// </summary>
        /// <param name="iparameterValues">Pointer to parameter values.</param>
        /// <returns>Pointer to parameter values copy.</returns>
        public static IntPtr CreateNewParameterValuesCopy(IntPtr iparameterValues)
        {
            IntPtr p1;
            ThrowIfException(_CreateNewParameterValuesCopy(iparameterValues, out p1));
            return p1;
        }

        /// <summary>
        /// Gets the parameter value.
        /// </summary>
        /// <param name="iparameterValues">Pointer to parameter values.</param>
        /// <param name="paramId">Id of parameter.</param>
        /// <returns>Double</returns>
        public static double GetParameterValue(IntPtr iparameterValues, string paramId)
        {
            // paramId must match an id known to this parameter-values object, otherwise the native
            // side reports an exception.
            double p1;
            ThrowIfException(_GetParameterValue(iparameterValues, paramId, out p1));
            return p1;
        }

        /// <summary>
        /// Sets the parameter value.
        /// </summary>
        /// <param name="iparameterValues">Pointer to parameter values.</param>
        /// <param name="paramId">Id of parameter.</param>
        /// <param name="value">Value.</param>
        /// <returns></returns>
        public static void SetParameterValue(IntPtr iparameterValues, string paramId, double value)
        {
            // This passes the value straight to the native side. The Min and Max checks live only
            // in Parameter.Value and are not repeated here.
            ThrowIfException(_SetParameterValue(iparameterValues, paramId, value));
        }

        /// <summary>
        /// Releases the memory allocated for given parameter values.
        /// </summary>
        /// <param name="iparameterValues">Pointer to parameter values.</param>
        public static void DeleteParameterValues(IntPtr iparameterValues)
        {
            // After this call the pointer must not be used again. Deleting the same pointer twice
            // is left to native behaviour.
            ThrowIfException(_DeleteParameterValues(iparameterValues));
        }

        /// <summary>
        /// Gets the result size.
        /// </summary>
        /// <param name="iresult">Pointer to result.</param>
        /// <returns></returns>
        public static int GetResultSize(IntPtr iresult)
        {
            int p1;
            ThrowIfException(_GetResultSize(iresult, out p1));
            return p1;
        }

        /// <summary>
        /// This is private because the returned pointer is valid only until the matching
        /// UnlockResult.
        /// </summary>
        private static IntPtr GetResultValue(IntPtr iresult)
        {
            IntPtr p1;
            ThrowIfException(_GetResultValue(iresult, out p1));
            return p1;
        }

        /// <summary>
        /// Releases the memory allocated for given result.
        /// </summary>
        /// <param name="iresult">Pointer to result.</param>
        private static void UnlockResult(IntPtr iresult)
        {
            // Unlocking releases the native buffer. Any pointer taken from this result before
            // unlocking becomes unusable.
            ThrowIfException(_UnlockResult(iresult));
        }

        /// <summary>
        /// Cals the native method _GetExceptionDescription for a given exception.
        /// </summary>
        /// <param name="exception">Pointer to native exception.</param>
        /// <returns>Exception's message.</returns>
        private static string GetExceptionDescription(IntPtr exception)
        {
            IntPtr p1;
            // The description is read before DeleteException, because it points into the exception
            // object.
            _GetExceptionDescription(exception, out p1);
            return Marshal.PtrToStringAnsi(p1);
        }

        /// <summary>
        /// Method to check if Native exception has been raised.
        /// </summary>
        /// <param name="exception">Pointer to native exception.</param>
        private static void ThrowIfException(IntPtr exception)
        {
            if (exception != IntPtr.Zero)
            {
                // The order matters: read the message, free the native exception, then throw.
                // Throwing first would leak the native exception.
                var exceptionDescription = GetExceptionDescription(exception);
                // The native exception is freed on every failure path, so callers never have to
                // release it themselves.
                DeleteException(exception);
                // Every native failure becomes a plain Exception carrying only the native message
                // text.
                throw new Exception(exceptionDescription);
            }
        }
        #endregion

        // This is basically a fix for handling Unix systems which represent strings using the UTF-32 
        // encoding as opposed to the UTF-8/UTF-16 used by Windows
        private static string PtrToWideStringAuto(IntPtr ptr)
        {
            // On Unix, wide native strings are 4 bytes per character. Marshal.PtrToStringAuto
            // would read them as 2-byte units and split every character.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                var stringBuilder = new StringBuilder();
                int iterator = 0;
                int currentCharValue;
                // read from memory in increments of 4 btyes until we find an empty 32-bit value, which signifies 
                // the end of the string
                do
                {
                    // The offset advances by 4 bytes per character. The first zero 32-bit value
                    // ends the string, so an empty native string yields "".
                    currentCharValue = Marshal.ReadInt32(ptr, ofs: iterator * 4);
                    if (currentCharValue != 0)
                    {
                        // ConvertFromUtf32 turns code points above U+FFFF into a surrogate pair.
                        // For example, U+1F600 becomes two chars. An invalid code point throws.
                        stringBuilder.Append(char.ConvertFromUtf32(currentCharValue));
                    }
                    iterator++;
                } while (currentCharValue != 0);
                return stringBuilder.ToString();
            }
            else
            {
                // On other platforms the auto charset reads the string as UTF-16 up to the first
                // null character.
                return Marshal.PtrToStringAuto(ptr);
            }
        }
    }
}
