// Stand-in of the native lspost library's exported functions, as the LSDYNA reader wrapper (part
// 001) calls them. The d3plot family is read by handing on to the project's own managed reader
// (part 095, LSDYNAReader.ResultReader); values come back in solver units, as the native library
// gives them, and the wrapper converts them. Binout files are not read by this stand-in: no
// binout reader can be opened through it, so every binout query answers as for no open file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using LSDYNAReader;
using lspost.data;
using lspost.reader;

namespace lspost
{
    public static unsafe class Library
    {
        private static readonly Dictionary<int, ResultReader> Readers = new Dictionary<int, ResultReader>();
        private static int _lastHandle;

        /// <summary>
        /// Opens the d3plot family of a directory; null when the directory holds no d3plot file.
        /// </summary>
        public static Reader* ReaderOpen(string directory)
        {
            if (string.IsNullOrEmpty(directory) || !File.Exists(Path.Combine(directory, "d3plot")))
                return null;
            var reader = new ResultReader(directory);
            // The managed reader converts by the units file of the directory; the native library
            // hands out solver units, so its factors are set back to 1.
            foreach (var name in new[] { "_unitLengthFactor", "_pressureFactor", "_forceFactor", "_momentFactor" })
                typeof(ResultReader).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reader, 1.0);
            lock (Readers)
            {
                Readers[++_lastHandle] = reader;
                var p = (Reader*)Marshal.AllocHGlobal(sizeof(Reader));
                p->Handle = _lastHandle;
                return p;
            }
        }

        /// <summary>
        /// The states the reader indexed while opening.
        /// </summary>
        public static DataCenter* ReaderReadStates(Reader* reader)
        {
            var p = (DataCenter*)Marshal.AllocHGlobal(sizeof(DataCenter));
            p->Handle = reader->Handle;
            return p;
        }

        public static void ReaderDestroy(Reader* reader)
        {
            lock (Readers)
                Readers.Remove(reader->Handle);
        }

        public static void DataCenterDestroy(DataCenter* dc)
        {
        }

        public static int DataCenterStateCount(DataCenter* dc)
        {
            return Get(dc).StepValues().Count();
        }

        public static double DataCenterStateTime(DataCenter* dc, int state)
        {
            return Get(dc).TimeSteps[state];
        }

        /// <summary>
        /// Writes the values of one node or element at a 0-based state into the buffer, at most
        /// its length, and returns how many were written: none for a state or result not on file.
        /// </summary>
        public static int DataCenterGetValues(DataCenter* dc, int state, string resultName, int id, double[] buffer)
        {
            var reader = Get(dc);
            if (state < 0 || state >= DataCenterStateCount(dc))
                return 0;
            reader.CurrentStep = state + 1;
            double[] values;
            try
            {
                values = reader.GetValues(resultName, id).ToArray();
            }
            catch (DataSetException)
            {
                return 0;
            }
            int count = Math.Min(values.Length, buffer.Length);
            Array.Copy(values, buffer, count);
            return count;
        }

        public static void Delete(void* p)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }

        private static ResultReader Get(DataCenter* dc)
        {
            lock (Readers)
                return Readers[dc->Handle];
        }

        // Binout: nothing can be opened, so each query finds no file.
        public static bool BinoutSetId(BinoutReader* reader, uint id, bool master) { return false; }
        public static bool BinoutSetId(BinoutReader* reader, uint id) { return false; }
        public static bool BinoutSetId(BinoutReader* reader, string id) { return false; }
        public static bool BinoutSetBranch(BinoutReader* reader, string branch) { return false; }
        public static bool BinoutSetComponent(BinoutReader* reader, string component) { return false; }
        public static string[] BinoutGetBranch(BinoutReader* reader) { return new string[0]; }
        public static string[] BinoutGetComponent(BinoutReader* reader) { return new string[0]; }
        public static uint[] BinoutGetId(BinoutReader* reader) { return new uint[0]; }
        public static double[] BinoutGetX(BinoutReader* reader) { return new double[0]; }
        public static double[] BinoutGetY(BinoutReader* reader) { return new double[0]; }
        public static void BinoutClose(BinoutReader* reader) { }
        public static void BinoutDestroy(BinoutReader* reader) { }
    }
}
