/*
 * Builds native solver result objects by hand and checks how the Scheme engine decodes them.
 * Object allocates at least 32 bytes, zeroes the first 32, copies the payload at the given offset
 * followed by a zero byte, and writes the type tag as an Int32 at offset 20. Pair stores the car
 * and cdr pointers at offsets 0 and IntPtr.Size. Every block is kept in _blocks and freed in
 * Dispose, which xUnit calls after each test.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Melmedex.ACT.Fluent;
using Xunit;

namespace Melmedex.Tests.P083
{
    /// <summary>
    /// A Scheme command's answer comes back from the solver as a native object; the engine reads it
    /// into managed values. The objects are laid out here as the solver lays them out on Linux.
    /// </summary>
    public class SchemeResultTests : IDisposable
    {
        private readonly List<IntPtr> _blocks = new List<IntPtr>();

        private IntPtr Object(int tag, byte[] payload, int payloadOffset)
        {
            IntPtr obj = Marshal.AllocHGlobal(System.Math.Max(32, payloadOffset + payload.Length + 1));
            _blocks.Add(obj);
            for (int i = 0; i < 32; i++) Marshal.WriteByte(obj, i, 0);
            Marshal.Copy(payload, 0, IntPtr.Add(obj, payloadOffset), payload.Length);
            // The zero byte after the payload ends a string payload such as "inlet".
            Marshal.WriteByte(obj, payloadOffset + payload.Length, 0);
            Marshal.WriteInt32(obj, 20, tag);
            return obj;
        }

        private IntPtr Pair(IntPtr car, IntPtr cdr)
        {
            IntPtr pair = Object(2, new byte[0], 0);
            Marshal.WriteIntPtr(pair, car);
            Marshal.WriteIntPtr(pair, IntPtr.Size, cdr);
            return pair;
        }

        [Fact]
        public void AListOfAStringANumberAndABooleanIsReadIntoNestedPairs()
        {
            var engine = new FluentScriptEngineScheme { IsLinux = true };
            IntPtr name = Object(3, Encoding.ASCII.GetBytes("inlet"), 24);
            IntPtr velocity = Object(4, BitConverter.GetBytes(2.5), 0);
            IntPtr yes = Object(1, new byte[0], 0);
            // Builds the list ("inlet" 2.5 #t) as a chain of pairs ending in a zero cdr, which
            // decodes to a null Item2.
            IntPtr list = Pair(name, Pair(velocity, Pair(yes, IntPtr.Zero)));

            var result = (SchemeList)engine.DecodeReturnValue(list);

            Assert.Equal("inlet", result.Item1);
            var rest = (SchemeList)result.Item2;
            Assert.Equal(2.5, rest.Item1);
            var last = (SchemeList)rest.Item2;
            Assert.Equal(true, last.Item1);
            Assert.Null(last.Item2);
            // Tag 31 decodes to false, and an unknown tag such as 9 decodes to the text "type: 9".
            Assert.Equal(false, engine.DecodeReturnValue(Object(31, new byte[0], 0)));
            Assert.Equal("type: 9", engine.DecodeReturnValue(Object(9, new byte[0], 0)));
        }

        public void Dispose()
        {
            foreach (IntPtr block in _blocks)
                Marshal.FreeHGlobal(block);
        }
    }
}
