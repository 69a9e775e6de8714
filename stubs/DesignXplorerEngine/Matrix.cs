// Stand-in of the native engine's two-dimensional matrix (see Engine.cs): values by row and column, both 1-based, made
// with its rows and columns (Create); as 017 reads it, dimension 1's bound is the column count, dimension 2's the row count.
using System;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.Utils;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("b3541b18-1a08-4de8-a660-fe0234f8f7d0")]
    [Serializable]
    public class DXMatrix2D : IDXMatrix2D
    {
        private double[,] _values = new double[0, 0];

        public void Create(int lRows, int lCols) => _values = new double[lRows, lCols];
        public void Destroy() => _values = new double[0, 0];
        public void ReDim(int lNewRowSize)
        {
            double[,] values = new double[lNewRowSize, _values.GetLength(1)];
            for (int r = 0; r < System.Math.Min(lNewRowSize, _values.GetLength(0)); r++)
                for (int c = 0; c < _values.GetLength(1); c++) values[r, c] = _values[r, c];
            _values = values;
        }
        public int Dimensions => 2;
        public int get_UBound(int lDim1Based) => lDim1Based == 1 ? _values.GetLength(1) : _values.GetLength(0);
        public double get_Value(int lRowIndex1Based, int lColIndex1Based) => _values[lRowIndex1Based - 1, lColIndex1Based - 1];
        public void put_Value(int lRowIndex1Based, int lColIndex1Based, double pVal) => _values[lRowIndex1Based - 1, lColIndex1Based - 1] = pVal;
        public double this[int lRowIndex1Based, int lColIndex1Based]
        {
            get => get_Value(lRowIndex1Based, lColIndex1Based);
            set => put_Value(lRowIndex1Based, lColIndex1Based, value);
        }
        public DXBoundIndexer UBound => new DXBoundIndexer(i => get_UBound(System.Convert.ToInt32(i[0])));
        public void SaveData(object pUnk) => throw Unused();
        public void ResumeData(object pUnk) => throw Unused();
        public object Array { get => throw Unused(); set => throw Unused(); }
        public void CopyTo(IDXMatrix2D pCopy)
        {
            pCopy.Create(_values.GetLength(0), _values.GetLength(1));
            for (int r = 1; r <= _values.GetLength(0); r++)
                for (int c = 1; c <= _values.GetLength(1); c++) pCopy.put_Value(r, c, get_Value(r, c));
        }
        public bool IsPersistent { get; set; }
    }
}
