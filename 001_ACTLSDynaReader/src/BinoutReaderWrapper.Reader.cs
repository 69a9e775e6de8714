/*
 * Reads a binout file through the native library: lists branches, components and ids, returns the
 * X and Y arrays, and sets branch, component and id, each by passing _reader to the NativeMethods
 * entry of the same name.
 */
namespace ACTLSDynaReader
{
    public partial class BinoutReaderWrapper
    {
        public virtual unsafe string[] GetBranch() => NativeMethods.BinoutGetBranch(_reader);

        public virtual unsafe string[] GetComponent() => NativeMethods.BinoutGetComponent(_reader);

        public virtual unsafe uint[] GetId() => NativeMethods.BinoutGetId(_reader);

        public virtual unsafe double[] GetXArray() => NativeMethods.BinoutGetX(_reader);

        public virtual unsafe double[] GetYArray() => NativeMethods.BinoutGetY(_reader);

        public virtual unsafe bool SetBranch(string branch) => NativeMethods.BinoutSetBranch(_reader, branch);

        public virtual unsafe bool SetComponent(string comp) => NativeMethods.BinoutSetComponent(_reader, comp);

        /// <summary>
        /// A string id goes to the string overload of NativeMethods.BinoutSetId, not to the uint
        /// ones.
        /// </summary>
        public virtual unsafe bool SetId(string id) => NativeMethods.BinoutSetId(_reader, id);
    }
}
