using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Eos
{
    /// <summary>
    /// When the EOS need more points, EOS_TABULATED should be used instead of EOS_TABULATED2. This EOS permits to enter up to ten 
    /// points for each data curve compared to six in the EOS_TABULATD2 card. The maximum number of data curves is ten for both EOS models.
    /// EOS_TABULATED can be used to represent pressure as a function of volume and internal energy as described in the 
    /// EOS_TABULATED2 but EOS_TABULATED can also be used to model pressure as a function of volume and temperature.
    /// </summary>
    public class EosTabulated : FEM.EquationOfState, IKeyWordSubset
    {
        /// <summary>
        /// The first line is 4×10 + 40 = 80 columns. The ten ev values are 16 columns each, so they
        /// fill two more lines of five (5×16 = 80).
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "ID", 10),
            Tuple.Create(typeof (double), "gama", 10),
            Tuple.Create(typeof (double), "e0", 10),
            Tuple.Create(typeof (double), "vo", 10),
            Tuple.Create(typeof (string), "unused1", 40),

            Tuple.Create(typeof (double), "ev1", 16),
            Tuple.Create(typeof (double), "ev2", 16),
            Tuple.Create(typeof (double), "ev3", 16),
            Tuple.Create(typeof (double), "ev4", 16),
            Tuple.Create(typeof (double), "ev5", 16),
            Tuple.Create(typeof (double), "ev6", 16),
            Tuple.Create(typeof (double), "ev7", 16),
            Tuple.Create(typeof (double), "ev8", 16),
            Tuple.Create(typeof (double), "ev9", 16),
            Tuple.Create(typeof (double), "ev10", 16),
        };

        /// <summary>
        /// Returns the shared static layout, so a change made by one caller affects every instance.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Equation Of State ID, a unique number has to be defined (see also *PART).
        /// CFile names for load curves (up to 10 files). Either an array of the relative volume is specified with as many rows as indicated by LCV
        /// or the volume column can be omitted if it is uniformed spaced between v0 and v1. If the pressure is specified as a function of temperature,
        /// all load curves including the one for the lowest initial relative volume should be defined. If the pressure is specified as a function
        /// of internal energy then ENERGFLG should be set to 1. If the pressure is a function of temperature then TMPFLAG should be set to 1.
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// Gruneisen gamma
        /// </summary>
        public double gama { get; set; }
        /// <summary>
        /// reference internal energy (applicable only when ENERGFLG is set to 0).
        /// </summary>
        public double e0 { get; set; }
        /// <summary>
        /// reference relative volume (applicable only when TMPFLG is set to 0).
        /// </summary>
        public double vo { get; set; }
        /// <summary>
        /// This is padding that fills out the first 80-column line. It carries no data.
        /// </summary>
        public string unused1 { get; set; }
        /// <summary>
        /// value of the initial relative volume corresponding to the lowest load curve.
        /// </summary>
        public double ev1 { get; set; }
        /// <summary>
        /// The values ev2 to ev10 follow ev1 in load-curve order. Any that are left unset are
        /// written as 0.
        /// </summary>
        public double ev2 { get; set; }
        public double ev3 { get; set; }
        public double ev4 { get; set; }
        public double ev5 { get; set; }
        public double ev6 { get; set; }
        public double ev7 { get; set; }
        public double ev8 { get; set; }
        public double ev9 { get; set; }
        public double ev10 { get; set; }

        #region Implementation of IKeyWord

        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*EOS_TABULATED" };
        /// <inheritdoc/>
        public List<string> Names {
            get { return _names; }
        }
        /// <inheritdoc/>
        public List<string> Options {
            get { return _options; }
            set { _options = value; }
        }
        #endregion

        /// <summary>
        /// The keyword header is followed by the fixed-width lines laid out by the field
        /// definitions.
        /// </summary>
        public override string ToString()
        {
            return "*EOS_TABULATED\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// The order, names and widths must match Mydef exactly, or the 16-column fields would
        /// shift off their lines.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => ID) , "ID", 10),
                Tuple.Create(new Func<object>(() => gama) , "gama", 10),
                Tuple.Create(new Func<object>(() => e0) , "e0", 10),
                Tuple.Create(new Func<object>(() => vo) , "vo", 10),
                Tuple.Create(new Func<object>(() => unused1) , "unused1", 40),
                Tuple.Create(new Func<object>(() => ev1) , "ev1", 16),
                Tuple.Create(new Func<object>(() => ev2) , "ev2", 16),
                Tuple.Create(new Func<object>(() => ev3) , "ev3", 16),
                Tuple.Create(new Func<object>(() => ev4) , "ev4", 16),
                Tuple.Create(new Func<object>(() => ev5) , "ev5", 16),
                Tuple.Create(new Func<object>(() => ev6) , "ev6", 16),
                Tuple.Create(new Func<object>(() => ev7) , "ev7", 16),
                Tuple.Create(new Func<object>(() => ev8) , "ev8", 16),
                Tuple.Create(new Func<object>(() => ev9) , "ev9", 16),
                Tuple.Create(new Func<object>(() => ev10) , "ev10", 16)
            };
        }
    }
}
