using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;


namespace Melmedex.TurboSystem.VistaCommonTools
{
    /// <summary>
    /// Contains specific gas properties and methods
    /// </summary>
    public class gasProps
    {
        //Gas model
        private int gasModel;
        private GasPropsTypes.ViscosityType viscosityOption;
        private float r;
        private float gamma;
        private float nuUser;
        private float muUser;
        private float pc;
        private float tc;
        private float vc;
        private float acentric;
        private float cp_Amin;
        private float cp_Amax;
        private int cp_Apoly;
        private List<double> cp_A;
        private List<double> cp_Aexp;
        private float cp_Bmin;
        private float cp_Bmax;
        private int cp_Bpoly;
        private List<double> cp_B;
        private List<double> cp_Bexp;
        private float sutherlandC1;
        private float sutherlandS;
        private float mu;
        private float nu;

        #region "Constructor methods"
        /// <summary>
        /// Construct a Gas properties object 
        /// </summary>
        /// <param name="gasModel">Gas model option</param>
        /// <param name="proplist">Generic list of gas propoerties values</param>
        public gasProps(int gasModel, List<object> proplist)
        {
            this.gasModel = gasModel;
            //Copy all user defined prop values (in same order as acquired by ReadMaterials method
            r = (float)proplist[0];
            gamma = (float)proplist[1];
            viscosityOption = (GasPropsTypes.ViscosityType)proplist[2];
            nuUser = (float)proplist[3];
            muUser = (float)proplist[4];
            // The Sutherland constants are fixed here and are never read from the file.
            sutherlandC1 = 1.458E-6f;
            sutherlandS = 110.4f;
            pc = (float)proplist[5];
            tc = (float)proplist[6];
            vc = (float)proplist[7];
            acentric = (float)proplist[8];
            cp_Amin = (float)proplist[9];
            cp_Amax = (float)proplist[10];
            cp_Apoly = (int)proplist[11];
            cp_A = (List<double>)proplist[12];
            cp_Aexp = (List<double>)proplist[13];
            // Fourteen entries means a single Cp range, so range B reuses range A's data.
            if (proplist.Count == 14)
            {
                // Bmin takes proplist[10], Amax, and not Amin.
                cp_Bmin = (float)proplist[10];
                cp_Bmax = (float)proplist[10];
                cp_Bpoly = (int)proplist[11];
                cp_B = (List<double>)proplist[12];
                cp_Bexp = (List<double>)proplist[13];
            }
            else
            {
                cp_Bmin = (float)proplist[14];
                cp_Bmax = (float)proplist[15];
                cp_Bpoly = (int)proplist[16];
                cp_B = (List<double>)proplist[17];
                cp_Bexp = (List<double>)proplist[18];
            }
        }

        #endregion

        #region "Static Methods"
        /// <summary>
        /// Read the materials database xml file
        /// </summary>
        /// <param name="filename">/dir/filename</param>
        /// <returns>Materials database dictionary</returns>
        public static Dictionary<string, List<object>> ReadMaterials(string filename)
        {
            try
            {
                //Increase accuracy
                IFormatProvider format = new CultureInfo("en-US");
                //Read xml file
                FileStream fxml = new FileStream(filename, FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fxml);
                XDocument doc;
                try
                {
                    doc = XDocument.Load(reader);
                }
                finally
                {
                    reader.Close();
                    fxml.Close();
                }
                //Materials container
                XElement containerXML = doc.Element("fluids");
                //Read individual materials
                IEnumerable<XElement> materials = containerXML.Elements("material");
                List<object> propList = new List<object>();
                Dictionary<string, List<object>> GasPropsDictionary = new Dictionary<string, List<object>>();
                foreach (XElement material in materials)
                {
                    //Material name
                    string matName = material.FirstAttribute.Value;
                    propList = new List<object>();
                    //Read in Gas model props and corresponding curve fit coeffs
                    propList.Add(float.Parse(material.Element("R").Value, format));
                    propList.Add(float.Parse(material.Element("gamma").Value, format));
                    switch (material.Element("viscosityOption").Value)
                    {
                        case "sutherland":
                            propList.Add(GasPropsTypes.ViscosityType.Sutherland);
                            break;
                        case "dynamic":
                            propList.Add(GasPropsTypes.ViscosityType.Dynamic);
                            break;
                        case "kinematic":
                            propList.Add(GasPropsTypes.ViscosityType.Kinematic);
                            break;
                        default:
                            throw new ApplicationException("Error. VistaCCD: Unknown viscosity option in materials database");
                    }
                    propList.Add(float.Parse(material.Element("nuUser").Value, format));
                    propList.Add(float.Parse(material.Element("muUser").Value, format));
                    propList.Add(float.Parse(material.Element("Pcrit").Value, format));
                    propList.Add(float.Parse(material.Element("Tcrit").Value, format));
                    propList.Add(float.Parse(material.Element("Vcrit").Value, format));
                    propList.Add(float.Parse(material.Element("acentric").Value, format));

                    //Cp curve fit coeffs, eponents and number of range segments
                    XElement cp = material.Element("Cp");
                    //Reading 2 range segments with each poly and exp curve
                    foreach (XElement range in cp.Elements("range"))
                    {
                        propList.Add(float.Parse(range.Element("Tmin").Value, format));
                        propList.Add(float.Parse(range.Element("Tmax").Value, format));
                        int nterms = 0;
                        foreach (XElement term in range.Elements("term"))
                        {
                            // Only terms whose first attribute is "poly" are counted, but coeffs
                            // and exps below include every term, so the count can be smaller than
                            // the list lengths.
                            if ((string)term.FirstAttribute.Value == "poly")
                            {
                                nterms += 1;
                            }
                        }
                        propList.Add(nterms);
                        List<double> coeffs = new List<double>();
                        foreach (XElement term in range.Elements("term"))
                        {
                            coeffs.Add((double.Parse(term.Element("coeff").Value, format)));
                        }
                        propList.Add(coeffs);
                        List<double> exps = new List<double>();
                        foreach (XElement term in range.Elements("term"))
                        {
                            exps.Add((double.Parse(term.Element("power").Value, format)));
                        }
                        propList.Add(exps);
                    }
                    GasPropsDictionary.Add(matName, propList);
                }
                return GasPropsDictionary;
            }
            catch (Exception ex)
            {
                // Every failure, from a missing file, a missing element or a bad number, is
                // rewrapped with the original message and inner exception.
                throw new Melmedex.Core.Commands.UserReadableFailureException(ex.Message.ToString(), ex);
            }
        }


        #endregion

        #region "Public properties"       

        /// <summary>
        /// Gas model option
        /// </summary>
        public int GasModel
        {
            get { return gasModel; }
        }
        

        /// <summary>
        /// Gas viscosity type
        /// </summary>
        public GasPropsTypes.ViscosityType ViscosityOption
        {
            get { return viscosityOption; }
        }
        /// <summary>
        /// Gas constant
        /// </summary>
        public float R
        {
            get { return r; }
        }
        /// <summary>
        /// Ratio of specific heats
        /// </summary>
        public float Gamma
        {
            get { return gamma; }
        }
        /// <summary>
        /// User specified kinematic viscosity
        /// </summary>
        public float NuUser
        {
            get { return nuUser; }
        }
        /// <summary>
        /// User specified dynamic viscosity
        /// </summary>
        public float MuUser
        {
            get { return muUser; }
        }
        /// <summary>
        /// Critical pressure
        /// </summary>
        public float Pc
        {
            get { return pc; }
        }
        /// <summary>
        /// Critical temperature
        /// </summary>
        public float Tc
        {
            get { return tc; }
        }
        /// <summary>
        /// Critical specific volume
        /// </summary>
        public float Vc
        {
            get { return vc; }
        }
        /// <summary>
        /// Pitzer Acentric factor
        /// </summary>
        public float Acentric
        {
            get { return acentric; }
        }
        /// <summary>
        /// Minimum T limit in 1st curve fit interval
        /// </summary>
        public float Cp_Amin
        {
            get { return cp_Amin; }
        }
        /// <summary>
        /// Maximum T limit in 1st curve fit interval
        /// </summary>
        public float Cp_Amax
        {
            get { return cp_Amax; }
        }
        /// <summary>
        /// Number of coeffs and exponents in curev fit interval 1
        /// </summary>
        public int Cp_Apoly
        {
            get { return cp_Apoly; }
        }
        /// <summary>
        /// Coeffs in limit interval 1
        /// </summary>
        public List<double> Cp_A
        {
            get { return cp_A; }
        }
        /// <summary>
        /// Power exponetns in curev fit interval 1
        /// </summary>
        public List<double> Cp_Aexp
        {
            get { return cp_Aexp; }
        }
        /// <summary>
        /// Minimum T limit in 2nd curve fit interval
        /// </summary>
        public float Cp_Bmin
        {
            get { return cp_Bmin; }
        }
        /// <summary>
        /// Maximum T limit in 2nd curve fit interval
        /// </summary>
        public float Cp_Bmax
        {
            get { return cp_Bmax; }
        }
        /// <summary>
        /// Number of coeffs and exponents in curev fit interval 2
        /// </summary>
        public int Cp_Bpoly
        {
            get { return cp_Bpoly; }
        }
        /// <summary>
        /// Coeffs in limit interval 2
        /// </summary>
        public List<double> Cp_B
        {
            get { return cp_B; }
        }
        /// <summary>
        /// Power exponetns in curev fit interval 2
        /// </summary>
        public List<double> Cp_Bexp
        {
            get { return cp_Bexp; }
        }
        /// <summary>
        /// Sutherland C1 empirical coefficient
        /// </summary>
        public float SutherlandC1
        {
            get { return sutherlandC1; }
        }
        /// <summary>
        /// Sutherland S emprical coefficient
        /// </summary>
        public float SutherlandS
        {
            get { return sutherlandS; }
        }
        /// <summary>
        /// Dynamic viscosity of gas
        /// </summary>
        public float Mu
        {
            get { return mu; }
            set { mu = value; }
        }
        /// <summary>
        /// Kinematic viscosity of gas
        /// </summary>
        public float Nu
        {
            get { return nu; }
            set { nu = value; }
        }
        #endregion


    }  

}
