// Stand-in of the native curve-fit engine (MelvirenCurveFit), written from the calls of part 022. It keeps the
// constitutive models by material id, with their functions, coefficients and experimental data, in memory. It fits
// only the hyperelastic forms that are linear in their coefficients (Mooney-Rivlin, polynomial, Yeoh, Neo-Hookean;
// incompressible uniaxial, biaxial and planar shear data, plus D1 from volumetric data) by linear least squares.
// For any other form (Ogden, Gent, Arruda-Boyce, Blatz-Ko, Chaboche, Prony) it answers as the engine does when it
// can't fit: the failure code 0.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Melviren.ComponentSystem
{
    public static class MelvirenCurveFit
    {
        private const int Ok = 1;
        private const int Failed = 0;

        private class DataSet
        {
            public string Mode;
            public double Temp;
            public readonly List<double[]> Points = new List<double[]>();
        }

        private class Function
        {
            public readonly Dictionary<string, string> Text = new Dictionary<string, string>();
            public readonly Dictionary<string, int> Ints = new Dictionary<string, int>();
            public double Tref;
            public readonly Dictionary<double, SortedDictionary<int, double>> Coeffs = new Dictionary<double, SortedDictionary<int, double>>();
            public readonly Dictionary<double, double> Residual = new Dictionary<double, double>();
            public readonly Dictionary<int, int> Fixed = new Dictionary<int, int>();
            public readonly List<IntPtr> Buffers = new List<IntPtr>();

            public SortedDictionary<int, double> Current
            {
                get
                {
                    if (!Coeffs.ContainsKey(Tref))
                        Coeffs[Tref] = new SortedDictionary<int, double>();
                    return Coeffs[Tref];
                }
            }

            public void FreeBuffers()
            {
                foreach (IntPtr p in Buffers)
                    Marshal.FreeCoTaskMem(p);
                Buffers.Clear();
            }
        }

        private class Model
        {
            public readonly Dictionary<string, Function> Functions = new Dictionary<string, Function>();
            public readonly Dictionary<int, DataSet> Data = new Dictionary<int, DataSet>();
            public int LastId;
        }

        private static readonly Dictionary<int, Model> Models = new Dictionary<int, Model>();

        private static Model GetModel(int matId)
        {
            lock (Models)
            {
                Model model;
                if (!Models.TryGetValue(matId, out model))
                    Models[matId] = model = new Model();
                return model;
            }
        }

        private static Function GetFunction(int matId, string name)
        {
            Model model = GetModel(matId);
            Function f;
            if (!model.Functions.TryGetValue(name ?? "", out f))
                model.Functions[name ?? ""] = f = new Function();
            return f;
        }

        public static int ConstructConstitutiveModel_(int matId)
        {
            DeleteConstitutiveModel_(matId);
            GetModel(matId);
            return Ok;
        }

        public static int DeleteConstitutiveModel_(int matId)
        {
            lock (Models)
            {
                Model model;
                if (Models.TryGetValue(matId, out model))
                {
                    foreach (Function f in model.Functions.Values)
                        f.FreeBuffers();
                    Models.Remove(matId);
                }
            }
            return Ok;
        }

        public static int AddConstitutiveFunction_(int matId, string name, MAT_CFAttribute[] attributes, int count)
        {
            Function f = GetFunction(matId, name);
            for (int i = 0; i < count; ++i)
            {
                f.Text[attributes[i].m_pName] = attributes[i].m_sValue;
                if (attributes[i].m_iValue != IntPtr.Zero)
                    f.Ints[attributes[i].m_pName] = Marshal.ReadInt32(attributes[i].m_iValue);
            }
            return Ok;
        }

        public static int SetConstitutiveFunctionStringData_(int matId, string name, string dataName, string value)
        {
            GetFunction(matId, name).Text[dataName] = value;
            return Ok;
        }

        /// <summary>Sets the reference temperature ("tref") or the coefficient named by its 1-based index at it.</summary>
        public static int SetConstitutiveFunctionData_(int matId, string name, string dataName, double value)
        {
            Function f = GetFunction(matId, name);
            int index;
            if (dataName == "tref")
                f.Tref = value;
            else if (int.TryParse(dataName, out index))
                f.Current[index] = value;
            else
                return Failed;
            return Ok;
        }

        public static int SetConstitutiveFunctionDataSet_(int matId, string name, string[] dataNames, double[] values, int count)
        {
            int result = Ok;
            for (int i = 0; i < count; ++i)
                result &= SetConstitutiveFunctionData_(matId, name, dataNames[i], values[i]);
            return result;
        }

        public static int MAT_SetConstitutiveFunctionCoefficientFixedFlag(int matId, string name, int index, int flag)
        {
            GetFunction(matId, name).Fixed[index] = flag;
            return Ok;
        }

        /// <summary>Adds an experimental data set of the given mode ("unia", "biax", "shea", "volu", ...); returns its id.</summary>
        public static int AddExperimentalDataWithFormats(int matId, string name, string mode, string[] columns, int count)
        {
            Model model = GetModel(matId);
            int id = ++model.LastId;
            model.Data[id] = new DataSet { Mode = mode };
            return id;
        }

        public static int AddExperimentalDataPoint_(int matId, string name, int dataId, double[] values, int count)
        {
            DataSet set;
            if (!GetModel(matId).Data.TryGetValue(dataId, out set))
                return Failed;
            set.Points.Add(values.Take(count).ToArray());
            return Ok;
        }

        public static int SetExperimentalDataDAttribute_(int matId, int dataId, string attribute, double value)
        {
            DataSet set;
            if (attribute != "temp" || !GetModel(matId).Data.TryGetValue(dataId, out set))
                return Failed;
            set.Temp = value;
            return Ok;
        }

        /// <summary>
        /// Fits the function's coefficients to the experimental data: at every data temperature ("alltempsolve" 1)
        /// or at the reference temperature only; "normalizedstress" 1 weighs each point by its stress. 1 on success.
        /// </summary>
        public static int GenerateMaterialParameters_(int matId, string name, MAT_CFAttribute[] options, int count)
        {
            Model model = GetModel(matId);
            Function f = GetFunction(matId, name);
            int[][] terms = Terms(f);
            if (terms == null)
                return Failed;
            int allTemps = 0, normalized = 0;
            for (int i = 0; i < count; ++i)
            {
                if (options[i].m_pName == "alltempsolve")
                    allTemps = Marshal.ReadInt32(options[i].m_iValue);
                else if (options[i].m_pName == "normalizedstress")
                    normalized = Marshal.ReadInt32(options[i].m_iValue);
            }
            double tref = f.Tref;
            IEnumerable<double> temps = allTemps == 1 ? model.Data.Values.Select(d => d.Temp).Distinct().ToList() : new List<double> { tref };
            foreach (double temp in temps)
            {
                f.Tref = temp;
                if (!Fit(f, terms, model.Data.Values.Where(d => d.Temp == temp).ToList(), normalized == 1))
                {
                    f.Tref = tref;
                    return Failed;
                }
            }
            f.Tref = tref;
            return Ok;
        }

        /// <summary>Hands out the coefficients at the reference temperature: ANSI name pointers and doubles.</summary>
        public static int GetConstitutiveFunctionData_(int matId, string name, out IntPtr names, out IntPtr values, ref int count)
        {
            Function f = GetFunction(matId, name);
            f.FreeBuffers();
            SortedDictionary<int, double> coeffs = f.Current;
            count = coeffs.Count;
            names = Marshal.AllocCoTaskMem(IntPtr.Size * Math.Max(1, count));
            values = Marshal.AllocCoTaskMem(sizeof(double) * Math.Max(1, count));
            f.Buffers.Add(names);
            f.Buffers.Add(values);
            int i = 0;
            foreach (KeyValuePair<int, double> c in coeffs)
            {
                IntPtr text = Marshal.StringToCoTaskMemAnsi(c.Key.ToString());
                f.Buffers.Add(text);
                Marshal.WriteIntPtr(names, i * IntPtr.Size, text);
                Marshal.Copy(new[] { c.Value }, 0, values + i * sizeof(double), 1);
                ++i;
            }
            return Ok;
        }

        public static int GetResidual_(int matId, string name, ref double residual)
        {
            Function f = GetFunction(matId, name);
            if (!f.Residual.ContainsKey(f.Tref))
                return Failed;
            residual = f.Residual[f.Tref];
            return Ok;
        }

        /// <summary>The stress of the fitted function at the given strain, for mode "unia", "biax" or "shea".</summary>
        public static int GetFittedDataPoint_(int matId, string name, string mode, string[] inputNames, double[] inputs, int count, ref double result)
        {
            Function f = GetFunction(matId, name);
            int[][] terms = Terms(f);
            if (terms == null || count < 1)
                return Failed;
            double[] row = Row(terms, mode, inputs[0]);
            if (row == null)
                return Failed;
            double stress = 0.0;
            for (int k = 0; k < terms.Length; ++k)
            {
                double c;
                stress += row[k] * (f.Current.TryGetValue(k + 1, out c) ? c : 0.0);
            }
            result = stress;
            return Ok;
        }

        /// <summary>Plasticity with hysteresis (Chaboche) is not computed by this stand-in.</summary>
        public static int GetFittedDataPointWHis_(int matId, string name, string mode, string[] inputNames, double[] inputs, int count,
            ref IntPtr hysteresis, int last, ref double result)
        {
            return Failed;
        }

        // The (I1 - 3)^i (I2 - 3)^j terms of the strain energy, each with the divisor of its coefficient, or null for a form not linear
        // in its coefficients. Neo-Hookean's coefficient is the shear modulus: W = mu / 2 (I1 - 3).
        private static int[][] Terms(Function f)
        {
            string opt;
            int order;
            f.Text.TryGetValue("opt", out opt);
            f.Ints.TryGetValue("order", out order);
            var terms = new List<int[]>();
            switch (opt)
            {
                case "neo":
                    return new[] { new[] { 1, 0, 2 } };
                case "yeoh":
                    for (int i = 1; i <= order; ++i)
                        terms.Add(new[] { i, 0, 1 });
                    return terms.ToArray();
                case "moon":
                    if (order == 3)
                        return new[] { new[] { 1, 0, 1 }, new[] { 0, 1, 1 }, new[] { 1, 1, 1 } };
                    order = order == 2 ? 1 : order == 5 ? 2 : order == 9 ? 3 : 0;
                    goto case "poly";
                case "poly":
                    for (int d = 1; d <= order; ++d)
                        for (int i = d; i >= 0; --i)
                            terms.Add(new[] { i, d - i, 1 });
                    return terms.Count > 0 ? terms.ToArray() : null;
            }
            return null;
        }

        // The engineering stress per unit coefficient, incompressible, at engineering strain e; null for another mode.
        private static double[] Row(int[][] terms, string mode, double e)
        {
            double l = 1.0 + e, i1, i2, f1, f2;
            switch (mode)
            {
                case "unia":
                    i1 = l * l + 2 / l; i2 = 2 * l + 1 / (l * l);
                    f1 = 2 * (l - Math.Pow(l, -2)); f2 = f1 / l;
                    break;
                case "biax":
                    i1 = 2 * l * l + Math.Pow(l, -4); i2 = Math.Pow(l, 4) + 2 / (l * l);
                    f1 = 2 * (l - Math.Pow(l, -5)); f2 = f1 * l * l;
                    break;
                case "shea":
                    i1 = i2 = l * l + 1 + 1 / (l * l);
                    f1 = f2 = 2 * (l - Math.Pow(l, -3));
                    break;
                default:
                    return null;
            }
            var row = new double[terms.Length];
            for (int k = 0; k < terms.Length; ++k)
            {
                int i = terms[k][0], j = terms[k][1];
                double w1 = i > 0 ? i * Math.Pow(i1 - 3, i - 1) * Math.Pow(i2 - 3, j) : 0.0;
                double w2 = j > 0 ? j * Math.Pow(i1 - 3, i) * Math.Pow(i2 - 3, j - 1) : 0.0;
                row[k] = (f1 * w1 + f2 * w2) / terms[k][2];
            }
            return row;
        }

        // Linear least squares of the free coefficients (fixed ones keep their seed); D1 follows the terms, from the
        // volumetric data: pressure = 2 / D1 (1 - J), or 0 (incompressible) without such data.
        private static bool Fit(Function f, int[][] terms, List<DataSet> data, bool normalized)
        {
            SortedDictionary<int, double> coeffs = f.Current;
            int n = terms.Length;
            Func<int, bool> isFixed = k => { int flag; return f.Fixed.TryGetValue(k + 1, out flag) && flag == 1 && coeffs.ContainsKey(k + 1); };
            List<int> free = Enumerable.Range(0, n).Where(k => !isFixed(k)).ToList();
            var a = new double[free.Count, free.Count + 1];
            var rows = new List<Tuple<double[], double, double>>();
            foreach (DataSet set in data)
                foreach (double[] p in set.Points)
                {
                    double[] row = Row(terms, set.Mode, p[0]);
                    if (row == null)
                        continue;
                    double w = normalized && p[1] != 0.0 ? 1.0 / Math.Abs(p[1]) : 1.0;
                    double y = p[1];
                    for (int k = 0; k < n; ++k)
                        if (isFixed(k))
                            y -= row[k] * coeffs[k + 1];
                    rows.Add(Tuple.Create(row, y, w));
                    for (int r = 0; r < free.Count; ++r)
                    {
                        for (int c = 0; c < free.Count; ++c)
                            a[r, c] += w * w * row[free[r]] * row[free[c]];
                        a[r, free.Count] += w * w * row[free[r]] * y;
                    }
                }
            if (rows.Count < free.Count)
                return false;
            double[] x = Solve(a, free.Count);
            if (x == null)
                return false;
            for (int r = 0; r < free.Count; ++r)
                coeffs[free[r] + 1] = x[r];
            double residual = 0.0;
            foreach (Tuple<double[], double, double> row in rows)
            {
                double fit = free.Select((k, r) => row.Item1[k] * x[r]).Sum();
                residual += Math.Pow((row.Item2 - fit) * row.Item3, 2);
            }
            f.Residual[f.Tref] = residual;

            double sxy = 0.0, sxx = 0.0;
            foreach (double[] p in data.Where(d => d.Mode == "volu").SelectMany(d => d.Points))
            {
                sxy += (1 - p[0]) * p[1];
                sxx += (1 - p[0]) * (1 - p[0]);
            }
            if (!isFixed(n))
                coeffs[n + 1] = sxx > 0.0 && sxy != 0.0 ? 2 * sxx / sxy : 0.0;
            return true;
        }

        // Gaussian elimination with partial pivoting on an augmented n x (n + 1) matrix; null when singular.
        private static double[] Solve(double[,] a, int n)
        {
            for (int c = 0; c < n; ++c)
            {
                int p = c;
                for (int r = c + 1; r < n; ++r)
                    if (Math.Abs(a[r, c]) > Math.Abs(a[p, c]))
                        p = r;
                if (Math.Abs(a[p, c]) < 1e-300)
                    return null;
                for (int k = c; k <= n; ++k)
                {
                    double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t;
                }
                for (int r = 0; r < n; ++r)
                {
                    if (r == c)
                        continue;
                    double m = a[r, c] / a[c, c];
                    for (int k = c; k <= n; ++k)
                        a[r, k] -= m * a[c, k];
                }
            }
            var x = new double[n];
            for (int r = 0; r < n; ++r)
                x[r] = a[r, n] / a[r, r];
            return x;
        }
    }
}
