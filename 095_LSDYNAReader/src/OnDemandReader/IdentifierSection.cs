/*
 * Reads ten values in fixed order from a BinaryReader: five signed pointers, then five unsigned
 * counts. A negative first value switches on arbitrary material identification. The
 * arbitrary-material values arrive separately through AddarbitrarySection, and NumberOfMaterials
 * stays 0 until that method runs.
 */
using System.IO;

namespace OnDemandReader
{
    #region IdentifierSection
    public class IdentifierSection
    {
        #region variables
        /// <summary>
        /// No property exposes this value; only its sign is used, in CalculateDerivatedFields.
        /// </summary>
        private int _nsort;
        private int _nsrh;
        private int _nsrb;
        private int _nsrs;
        private int _nsrt;

        private uint _nsortd;
        private uint _nsrhd;
        private uint _nsrbd;
        private uint _nsrsd;
        private uint _nsrtd;

        /// <summary>
        /// These stay 0 until AddarbitrarySection supplies them.
        /// </summary>
        private uint _nsrma; //arbitrary mat
        private uint _nsrmu; //arbitrary mat
        private uint _nsrmp; //arbitrary mat
        private uint _nsrtm; //arbitrary mat
        private uint _numrbs; //arbitrary mat
        private uint _nmmat; //arbitrary mat

        private bool _arbitraryMat = false;

        #endregion

        public int PointerToThickShellNumbers => _nsrt;

        public int PointerToShellNumbers => _nsrs;

        public int PointerToBeamNumbers => _nsrb;

        public int PointerToSolidNumbers => _nsrh;

        /// <summary>
        /// This is the sixth value read, the first one after the five pointers.
        /// </summary>
        public uint NumberOfNodes => _nsortd;

        public uint NumberOfSolidElements => _nsrhd;

        public uint NumberOfShellElements => _nsrsd;

        public uint NumberOfBeamElements => _nsrbd;

        public uint NumberOfThickShellElements => _nsrtd;

        public bool ArbitraryMaterialIdentificationIsUsed => _arbitraryMat;

        public uint NumberOfMaterials => _nmmat;

        public void Initialize(BinaryReader breader)
        {
            // Fields are assigned strictly in reading order, so reordering these lines would shift
            // every value into the wrong field.
            _nsort = breader.ReadNewWordAsInt();
            _nsrh  = breader.ReadNewWordAsInt();
            _nsrb  = breader.ReadNewWordAsInt();
            _nsrs  = breader.ReadNewWordAsInt();
            _nsrt  = breader.ReadNewWordAsInt();

            _nsortd = breader.ReadNewWordAsUnsignedInt();
            _nsrhd  = breader.ReadNewWordAsUnsignedInt();
            _nsrbd  = breader.ReadNewWordAsUnsignedInt();
            _nsrsd  = breader.ReadNewWordAsUnsignedInt();
            _nsrtd  = breader.ReadNewWordAsUnsignedInt();

            // This must run after _nsort is read, because the flag depends on it.
            CalculateDerivatedFields();
        }

        public void AddarbitrarySection(uint nsrma, uint nsrmu, uint nsrmp, uint nsrtm, uint numrbs, uint nmmat)
        {
            _nsrma = nsrma;
            _nsrmu = nsrmu;
            _nsrmp = nsrmp;
            _nsrtm = nsrtm;
            _numrbs = numrbs;
            _nmmat = nmmat;
        }

        /// <summary>
        /// Only sets the flag and never clears it: _nsort = -5 gives true, while _nsort = 0 leaves
        /// any earlier value in place.
        /// </summary>
        public void CalculateDerivatedFields()
        {
            if (_nsort < 0)
            {
                _arbitraryMat = true;
            }
        }
    }
    #endregion
}
