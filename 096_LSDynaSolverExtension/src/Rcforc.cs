/*
 * Supplies contact force histories for one contact, on its master or slave side, from LS-DYNA
 * rcforc output. parse handles binout or MPP runs by checking that the binout file exists;
 * otherwise it reads the text rcforc file into _rcforces, grouped by time. In both modes it then
 * reads contact.definition into _contactids, which links Workbench contact ids to solver contact
 * ids and part ids. GetValues and GetChartValues turn a user load or chart selection into a solver
 * contact id through _contactids. The private GetValues then reads the series from a binout reader
 * or from the cached rows, and the load path also writes the series minimum and maximum back into
 * the load's Results properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Core;
using Melmedex.Core.Units;
using System.IO;
using Melmedex.ACTLSDYNA.Interfaces;
using MechanicalTools;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
    public class RcForc : AsciiBase
    {
        //Example of lines being parsed
        // time =  8.75170E-11
        // contact    master    slave    master    slave    master    slave  contact
        // id  id  force x im. e im. e force y im. e im. e force z im. e im. e resultant im. e im. e i     
        //  1   1  6.29E-01 1.91E-03 1.91E-03 5.71E-01 1.74E-03 1.74E-03 1.92E-03 1.92E-03 1.92E-03 0.00E+00 0.00E+00 0.00E+00     m     0 NO BOTH
        //  1   2  1.82E-03 1.82E-03 2.00E-03 1.66E-03 1.66E-03 6.60E-01 1.82E-03 1.82E-03 2.00E-03 0.00E+00 0.00E+00 0.00E+00     m     0 NO BOTH

     const string branchName = "rcforc";
     const string RcforcTimeTag = "time";
     const string NameFile = "rcforc";
     const string ContactNameFile = "contact.definition";
     private Dictionary<double, List<RcForcValue >> _rcforces = new Dictionary<double, List<RcForcValue >>();
     private List<ContactDefinition> _contactids = new List<ContactDefinition>();
     protected override string BranchName
     {
	       get { return branchName; }
     }

     /// <summary>
     /// Parses only lines containing the time tag; each is split on runs of spaces and handed to
     /// RcForcValue.Init, and consecutive rows with the same Time form one group stored under that
     /// time.
     /// </summary>
     static Dictionary<double, List<RcForcValue>> GetValue(string timetag, string fileName)
     {
            // FileShare.ReadWrite lets the file be opened while another process still holds it
            // open for writing.
            FileStream filestrm = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
            StreamReader reader = new StreamReader(filestrm);
            Dictionary <double, List<RcForcValue>> result = new Dictionary<double, List<RcForcValue>>();
            List<RcForcValue> rcforces = new List<RcForcValue>();
            double time = 0;
            while (reader.EndOfStream == false)
            {
                string line = reader.ReadLine();
                if (line != null && line.Contains(timetag))
	            {
                    string trimline = line.Trim();
                    List<string> split = trimline.Split(' ').ToList();
                    split.RemoveAll(o => o == "");
                    RcForcValue rcforcvalue = new RcForcValue {};
                    rcforcvalue.Init(split);
                    // Example: rows at times 0.001, 0.001, 0.002 store nothing at the first change
                    // away from 0, store the two 0.001 rows when 0.002 arrives, and leave the
                    // 0.002 row for the store after the loop.
                    double newTime = rcforcvalue.Time;
                    // The first group change stores the rows gathered so far under the initial
                    // time 0. If the file starts at a nonzero time, no rows were gathered and
                    // nothing is stored.
                    if (Math.Abs(time - newTime) > 1e-300)
                    {
	                    if (rcforces.Count > 0)
	                        result[time] = rcforces;
                        rcforces = new List<RcForcValue>();
                        time = newTime;
                    }
                    rcforces.Add(rcforcvalue);

                }
            }
            // The trailing group is stored only here; if its time is already a key, the earlier
            // group stays and the trailing rows are dropped.
            if (!result.ContainsKey(time) && rcforces.Count > 0)
            {
                result[time] = rcforces;
            }
          return result;
            }
            finally
            {
                filestrm.Close();
            }
     }
     /// <summary>
     /// Each line with at least two whitespace-separated tokens yields one definition: Transducer
     /// lines take the last three tokens as Workbench id, solver contact id and part id, other
     /// lines the last two as Workbench id and solver contact id. Example: a Transducer line ending
     /// 12 5 3 gives Wbid 12, Cid 5, Pid 3. Convert.ToInt64 throws FormatException on a non-integer
     /// token, and the exception leaves after finally closes the file.
     /// </summary>
     static List<ContactDefinition> GetContactIds(string fileName)
     {
         FileStream filestrm = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
         try
         {
         StreamReader reader = new StreamReader(filestrm);
         List<ContactDefinition> result = new List<ContactDefinition>();
         while(reader.EndOfStream==false)
         {
            string line=reader.ReadLine();
            if (line != null)
            {
                ContactDefinition contactdef= new ContactDefinition{};
                string trimline = line.Trim();
                List<string> split = trimline.Split(' ').ToList();
                split.RemoveAll(o => o == "");

                if (split.Count >= 2)
                {
                    if (split.Contains("Transducer") && split.Count >= 3)
                    {
                        Int64 wbid = Convert.ToInt64(split[split.Count - 3]);
                        Int64 cid = Convert.ToInt64(split[split.Count - 2]);
                        Int64 pid = Convert.ToInt64(split[split.Count - 1]);

                        contactdef.Wbid = wbid;
                        contactdef.Cid = cid;
                        contactdef.Pid = pid;

                        result.Add(contactdef);
                    }
                    else
                    {
                        Int64 wbid = Convert.ToInt64(split[split.Count - 2]);
                        Int64 cid = Convert.ToInt64(split[split.Count - 1]);

                        contactdef.Wbid = wbid;
                        contactdef.Cid = cid;

                        result.Add(contactdef);
                    }
                }

            }
        }
         return result;
         }
         finally
         {
             filestrm.Close();
         }
     }
     protected override List<double> GetAsciiTimeValues()
     {
         return _rcforces.Select(rcforc => rcforc.Key).ToList();
     }
    /// <summary>
    /// Reads the value type, contact and side from the load's properties; any Side other than slave
    /// counts as master.
    /// </summary>
    public override List<double> GetValues(
                                                            IMechanicalUserLoad load,
                                                            ISimProperty loadProperty)
     {
        string propertyvalue = loadProperty.ValueString;
        string contact = ((IUserObject)load).Properties.GetByName("Contact").ValueString;
        // The Contact property holds a decorated name whose numeric id is matched against each
        // definition's Wbid.
        int contactid = NodalOutput.GetIdFromDecoratedName(contact);
        bool master = ((IUserObject)load).Properties.GetByName("Side").ValueString != ID_Slave;
	    int cid = 0;
        List<ContactDefinition> contacts = _contactids.FindAll(o => o.Wbid == contactid);
        // Without a Location Method property cid stays 0, and an empty list is returned.
        if(((IUserObject)load).Properties.GetByName("Location Method") != null)
        {
            if (((IUserObject)load).Properties.GetByName("Location Method").ValueString == "Contact")
            {
                // When no definition matches this Workbench id, FirstOrDefault gives the default
                // (struct) definition, so cid stays 0.
                cid = (int) contacts.FirstOrDefault().Cid;
            }
            if (((IUserObject)load).Properties.GetByName("Location Method").ValueString == "Body Interaction")
            {
                ISimProperty geomparam = ((IUserObject)load).Properties.GetByName("Geometry");
                ISelectionInfo selectioninfo = geomparam.Value as ISelectionInfo;
                // Body Interaction needs exactly one selected geometry id, which is used as the
                // part id to pick among this contact's definitions.
                if(selectioninfo != null && selectioninfo.Ids.Count == 1)
                {
                    long pid =  selectioninfo.Ids.First();
                    ContactDefinition contactdef = contacts.Find(o => o.Pid == pid);
                    cid = (int) contactdef.Cid;
                }
            }
        }

        // A cid of 0 means no solver contact was resolved, so nothing is read.
        if (cid != 0)
        {
            List<double> result = GetValues(propertyvalue, cid, master);
            // An empty series leaves Minimum and Maximum as they were; otherwise each is written
            // as the number, a space and the unit string.
            if (result.Any())
            {
                double minvalue = result.Min();
                double maxvalue = result.Max();
                ISimPropertyGroup resultpropertygroup = ((IUserObject) load).Properties.GetByName("Results") as ISimPropertyGroup;
                if(resultpropertygroup!=null)
                {
                    ISimProperty minproperty = resultpropertygroup.Properties.GetByName(ID_Minimum);
                    ISimProperty maxproperty = resultpropertygroup.Properties.GetByName(ID_Maximum);
                    string unit = GetUnitString(load, loadProperty);
                    minproperty.ValueString = minvalue + " " + unit;
                    maxproperty.ValueString = maxvalue + " " + unit;
		        }
	        }
	       return result;
        }
	    return new List<double>();

     }
    /// <summary>
    /// Resolves the solver contact id the same way as the load overload but from the chart object's
    /// selection fields, and returns the series without writing a minimum or maximum.
    /// </summary>
    public override List<double> GetChartValues(IResulChartDataObject load, 
                                                      string				valueString, 
                                                      IMechanicalExtAPI		extensionApi, 
                                                      Melmedex.ACT.Interfaces.Analysis.IAnalysis	analysis)
    {
        // EntitySelection is compared with Wbid directly, with no name decoding.
        uint contactid = load.EntitySelection;
        bool master = load.ContactSide != ChartContactSideEnum.CHART_SIDE_SLAVE;
        int cid = 0;
        List<ContactDefinition> contacts = _contactids.FindAll(o => o.Wbid == contactid);
        if (load.ChartSelection == ChartSelectionTypeEnum.CHART_LOCATION_METHOD_CONTACT)
                {
                cid = (int)contacts.FirstOrDefault().Cid;
            }
        if (load.ChartSelection == ChartSelectionTypeEnum.CHART_LOCATION_METHOD_BODY_INTERACTION)
        {
            ISelectionInfo selectioninfo = load.GeometrySelection;
            if (selectioninfo != null && selectioninfo.Ids.Count == 1)
            {
                long pid = selectioninfo.Ids.First();
                ContactDefinition contactdef = contacts.Find(o => o.Pid == pid);
                cid = (int)contactdef.Cid;
            }
        }

        if (cid != 0)
        {
            List<double> result = GetValues(valueString, cid, master);
         return result;
        }
        return new List<double>();

    }
    public override string GetInfo(Melmedex.ACT.Interfaces.UserObject.IUserLoad load,
                                            Melmedex.ACT.Interfaces.UserObject.ISimProperty loadProperty)
    {
        return "Contact";
    }
    public override string GetUnitString(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad load,
                                                Melmedex.ACT.Interfaces.UserObject.ISimProperty loadProperty)
    {
        string valueString = loadProperty.ValueString;

        Extension extension = ((IUserObject)load).Extension as Extension;
        if (extension != null)
        {
            IMechanicalExtAPI extensionApi = extension.ExtensionAPI as IMechanicalExtAPI;
            SimulationDataAccess simulationDataAccess = new SimulationDataAccess(extensionApi, ((IMechanicalUserObject)load).Analysis);
            string workingDirPath = simulationDataAccess.SolverFilesDirectory;
            string solverUnitString = AsciiExtensionClass.GetSolverUnits(this, workingDirPath);
            if (valueString == ID_XAxis || valueString == ID_YAxis || valueString == ID_ZAxis || valueString == ID_Resultant)
            {
                return UnitsManager.GetQuantityUnitForUnitSystem(solverUnitString, "Force");
            }
        }
        return "";
    }
    public override string GetPropertyType(Melmedex.ACT.Interfaces.UserObject.IUserLoad load,
                                               Melmedex.ACT.Interfaces.UserObject.ISimProperty loadProperty)
    {
        string valueString = loadProperty.ValueString;
        if (valueString == ID_XAxis || valueString == ID_YAxis || valueString == ID_ZAxis || valueString == ID_Resultant)
        {
            return ID_ContactForce;
        }
        return "";
    }
    protected override void clear()
    {
        _rcforces.Clear();
    }

    /// <summary>
    /// The MPP setting forces binout mode. In that mode only the file's existence is checked and
    /// _isNullOrEmpty cleared, with values read on each request. Contact definitions are loaded in
    /// both modes because every lookup needs them.
    /// </summary>
    protected override void parse(string solverFilesDirectory)
    {
        // If the results are processed by MPP, they will present in the binary format
        //In MPP case we parse binout.0000 file
        if (_processingType == "MPP")
        {
            _isBinout = true;
        }
        if (_isBinout)
        {
            string binoutFilename = GetBinoutFilename(solverFilesDirectory);
            string binoutPath = new Uri(System.IO.Path.Combine(solverFilesDirectory, binoutFilename)).LocalPath;
            if (File.Exists(binoutPath))
            {
                _isNullOrEmpty = false;
            }
        }
        else
        {
            parseAscii(solverFilesDirectory);
        }
        DoAdditionalParsing(solverFilesDirectory);
    }

    protected override void DoAdditionalParsing(string solverFilesDirectory)
    {
        // If contact.definition is absent, _contactids keeps its previous contents, and clear does
        // not empty it either.
        string contactPath = new Uri(System.IO.Path.Combine(solverFilesDirectory, ContactNameFile)).LocalPath;
        if (File.Exists(contactPath))
        {
            _contactids = GetContactIds(contactPath);
        }
    }

    protected override void parseAscii(string solverFilesDirectory)
     {
	    // A missing rcforc file leaves _rcforces as it was.
	    string rcerPath = new Uri(System.IO.Path.Combine(solverFilesDirectory, NameFile)).LocalPath;
	       if(File.Exists(rcerPath)==true)
	       {
		       _rcforces = GetValue(RcforcTimeTag, rcerPath);
	       }
     }

    /// <summary>
    /// Returns one value per output time for a solver contact id and side.
    /// </summary>
    List<double> GetValues(string valueString, long id, bool master)
    {
        List<double> result = new List<double>();
        if (_isBinout == true)
        {
            string binoutFilename = GetBinoutFilename(_solverFilesDirectory);
            IBinoutReader reader = null;
	        // The reader is opened against _solver when one is set, otherwise from the file name
	        // alone.
	        if (_solver != null)
	        {
		        reader = GetBinoutReader(binoutFilename, _solver);
	        }
	        else
	        {
		        reader = GetBinoutReader(binoutFilename);
	        }
            try
            {
            reader.SetBranch(BranchName);
            // The master flag picks which side's record the reader returns for this id.
            reader.SetId((uint)id, master);
            if (valueString == ID_XAxis)
            {
                reader.SetComponent("x_force");
                double[] values = reader.GetYArray();

                result.AddRange(values);
            }
            else if (valueString == ID_YAxis)
            {
                reader.SetComponent("y_force");
                double[] values = reader.GetYArray();
                result.AddRange(values);
            }
            else if (valueString == ID_ZAxis)
            {
                reader.SetComponent("z_force");
                double[] values = reader.GetYArray();
                result.AddRange(values);
            }
            else if (valueString == ID_Resultant)
            {
                // The resultant is built element by element from the three component series, sized
                // by the x series: components 3, 4, 0 give 5.
                reader.SetComponent("x_force");
                double[] xvalues = reader.GetYArray();
                reader.SetComponent("y_force");
                double[] yvalues = reader.GetYArray();
                reader.SetComponent("z_force");
                double[] zvalues = reader.GetYArray();
                for (int i = 0; i < xvalues.Count(); ++i)
                {
                    result.Add(Math.Sqrt(xvalues[i] * xvalues[i] + yvalues[i] * yvalues[i] + zvalues[i] * zvalues[i]));
                }
            }
            }
            finally
            {
                reader.Close();
            }
        }
        else
        {
            // Text mode takes, for each cached time, the first row with this id and side, so
            // values follow the dictionary's enumeration order, the same order GetAsciiTimeValues
            // returns.
            foreach (var rcforc in _rcforces)
            {
                List<RcForcValue> rcforces = rcforc.Value;
                RcForcValue rcforce = rcforces.FirstOrDefault(value => value.Id == id && value.Master == master);
                result.Add(rcforce.GetValue(valueString));
            }
        }
        return result;
    }

    private string GetBinoutComponent(string valueString)
    {
        if (valueString == ID_XAxis)
        {
            return "x_force";
        }
        if (valueString == ID_YAxis)
        {
            return "y_force";
        }
        if (valueString == ID_ZAxis)
        {
            return "z_force";
        }
        if (valueString == ID_Energy)
        {
            return "energy";
        }
        return "";
    }
    
    }
}
