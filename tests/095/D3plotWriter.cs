using System;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.Tests.P095
{
    /// <summary>
    /// Writes a small d3plot family and an input.intfor file in the layout the reader parses,
    /// with 4- or 8-byte words. The model: nodes 101..108 of one hex (solid 11) with one shell
    /// (21) on its top face and one beam (31) along its first edge. The state at time t moves node
    /// 100 + i by (0.1 * t * i, 0, 0), gives the solid the stresses (100t, 2, 3, 4, 5, 6), the
    /// shell integration points 1, 2, 3 the x-stress 10t + point and the beam the forces and
    /// moments (1000t, 1, 2, 3, 4, 5). The last state goes to the continuation file d3plot01.
    /// </summary>
    public sealed class D3plotWriter
    {
        public static readonly double[] Times = { 0.0, 1.0, 2.0 };
        public static readonly int[] NodeIds = { 101, 102, 103, 104, 105, 106, 107, 108 };
        public const int SolidId = 11, ShellId = 21, BeamId = 31;

        private readonly BinaryWriter _w;
        private readonly int _ws;

        private D3plotWriter(string path, int wordSize)
        {
            _w = new BinaryWriter(File.Create(path));
            _ws = wordSize;
        }

        private void I(long v) { if (_ws == 4) _w.Write((int)v); else _w.Write(v); }
        private void F(double v) { if (_ws == 4) _w.Write((float)v); else _w.Write(v); }
        private void Words(params long[] vs) { foreach (var v in vs) I(v); }
        private void Zeros(int n) { for (int i = 0; i < n; i++) I(0); }

        private void Header(long version, params long[] rest)
        {
            _w.Write(new byte[10 * _ws]);              // title
            Words(0, 0, 0, 0);                         // runtime, date, machine / file type, code / release
            F(version);
            Words(rest);
        }

        private static double X(int node, double t) { return node % 2 + 0.1 * t * (node + 1); }

        private void Coordinates(double t)
        {
            for (int n = 0; n < 8; n++)
            {
                F(X(n, t)); F(n / 2 % 2); F(n / 4);
            }
        }

        public static string WriteD3plot(string dir, int wordSize, string units = null)
        {
            Directory.CreateDirectory(dir);
            var w = new D3plotWriter(Path.Combine(dir, "d3plot"), wordSize);
            // ndim 4, 8 nodes, 25 globals (7 + 6 per material), displacements and velocities,
            // 1 solid with 7 values, 1 beam with 6, 1 shell with 21 (3 points of 6 stresses and
            // plastic strain), 3 integration points, additional storage for the id section.
            w.Header(960, 4, 8, 0, 25, 0, 1, 1, 0, 1, 1, 0, 0, 7, 1, 1, 6, 1, 1, 21, 0, 0, 3, 0, 0, 1, 0, 0, 0,
                1000, 1000, 0, 0);
            w.Zeros(10 + 7);
            w.Coordinates(0);
            w.Words(1, 2, 3, 4, 5, 6, 7, 8, 1);      // solid: 8 nodes, material
            w.Words(1, 2, 3, 0, 0, 3);               // beam: 2 nodes, orientation node, material
            w.Words(5, 6, 7, 8, 2);                  // shell: 4 nodes, material
            w.Words(0, 0, 0, 0, 0, 8, 1, 0, 1, 0);   // id section
            w.Zeros(6);
            foreach (var id in NodeIds) w.I(id);
            w.Words(SolidId, BeamId, ShellId);
            w.Words(1, 2, 3, 1, 1, 1, 1, 2, 3);      // material ids, types, numbers
            for (int k = 0; k < Times.Length; k++)
            {
                if (k == Times.Length - 1)
                {
                    w.F(-999999.0);
                    w._w.Close();
                    w = new D3plotWriter(Path.Combine(dir, "d3plot01"), wordSize);
                }
                double t = Times[k];
                w.F(t);
                for (int g = 0; g < 25; g++) w.F(0);
                w.Coordinates(t);
                for (int n = 0; n < 24; n++) w.F(t);   // velocities
                foreach (var s in new[] { 100 * t, 2, 3, 4, 5, 6, 0.5 * t }) w.F(s);
                foreach (var s in new[] { 1000 * t, 1, 2, 3, 4, 5 }) w.F(s);
                for (int p = 1; p <= 3; p++)
                    foreach (var s in new[] { 10 * t + p, 0, 0, 0, 0, 0, 0.01 * p }) w.F(s);
            }
            w.F(-999999.0);
            w._w.Close();
            if (units != null) File.WriteAllText(Path.Combine(dir, "file.actunits"), units + "\n");
            return dir;
        }

        /// <summary>
        /// input.intfor with nodes 201..208, segment 0 (nodes 1-4) on the slave side of contact 5
        /// (or the id given) and segment 1 (nodes 5-8) on its master side. In state k the segments
        /// carry normal pressure 10t + s, shear 1 + s and, for their node j, the force (t + j, 2, 3).
        /// Other slave ids may follow in the contact list, an entry each.
        /// </summary>
        public static string WriteIntfor(string dir, int wordSize, string units = null, long contactId = 5, params long[] moreSlaveIds)
        {
            Directory.CreateDirectory(dir);
            var w = new D3plotWriter(Path.Combine(dir, "input.intfor"), wordSize);
            w.Header(960, 4, 8, 0, 1, 0, 1, 0);
            w.Zeros(9);
            w.Words(2, 0, 16);                       // segments, materials, values per segment
            w.Zeros(5);
            w.Words(1);                              // additional storage
            w.Zeros(19 + 5);
            w.Coordinates(0);
            w.Words(1, 2, 3, 4, 1, 5, 6, 7, 8, 2);  // segments: 4 nodes, interface index
            w.Words(-1, 0, 0, 0, 0, 8, 0, 0, 0, 0); // id section, arbitrary numbering
            w.Words(0, 0, 0, 0, 0, 2 + moreSlaveIds.Length); // contact entries
            for (int n = 0; n < 8; n++) w.I(201 + n);
            w.Words(-contactId, contactId);          // slave ids, master ids, FEM flags
            w.Words(moreSlaveIds);
            w.Zeros(2 * (2 + moreSlaveIds.Length));
            foreach (var t in Times)
            {
                w.F(t);
                w.F(0);
                w.Coordinates(t);
                for (int s = 0; s < 2; s++)
                {
                    foreach (var v in new[] { 10 * t + s, 1 + s, 0, 0 }) w.F(v);
                    for (int j = 0; j < 4; j++) { w.F(t + j); w.F(2); w.F(3); }
                }
            }
            w.F(-999999.0);
            w._w.Close();
            if (units != null) File.WriteAllText(Path.Combine(dir, "file.actunits"), units + "\n");
            return dir;
        }
    }
}
