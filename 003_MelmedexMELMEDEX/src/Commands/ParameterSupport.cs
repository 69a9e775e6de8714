/*
 * Produces and consumes APDL command files around a solver run for the parameters of a data
 * container. WritePreRunParameterFile emits LPVAR lines for every input parameter, and
 * WritePostRunParameterFile emits *vwrite commands that make the solver dump the output parameters
 * as XML. ReadParameterFile parses that XML back and assigns each value to the container's
 * parameter with the same base name. The name given to WritePostRunParameterFile as parameterFile
 * should therefore be the file later passed to ReadParameterFile.
 */
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Melmedex.MELMEDEX.Core;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;

using System.Linq;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.JobManager;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using Melmedex.Utilities.Collections;

namespace Melmedex.MELMEDEX.Commands
{
    /// <summary>
    /// Params
    /// </summary>
    public static class ParameterSupport
    {
        

        #region Parameter WorkerENtry

        /// <summary>
        /// Each parameter is resolved through GetParameterizedEntityPropertiesQuery, and the first
        /// key's BaseName becomes the APDL variable name.
        /// </summary>
        public static void WritePreRunParameterFile(string fileName, IQueryContext context, DataContainerReference container, DataReferenceSet parameters)
        {
            // The StreamWriter constructor overwrites any existing file at fileName.
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                // Stores the active routine in _level and, for the levels listed here, issues
                // FINISH before the parameter block; the restore block below maps those same
                // levels back to their processors.
                writer.WriteLine("! *** GET CURRENT ROUTINE- GO TO BEGIN LEVEL");
                writer.WriteLine("*GET,_level,ACTIVE,,ROUT");
                writer.WriteLine("*IF,_level,EQ,0,THEN");
                writer.WriteLine("*ELSEIF,_level,EQ,17,THEN");
                writer.WriteLine("FINISH");
                writer.WriteLine("*ELSEIF,_level,EQ,21,THEN");
                writer.WriteLine("FINISH");
                writer.WriteLine("*ELSEIF,_level,EQ,31,THEN");
                writer.WriteLine("FINISH");
                writer.WriteLine("*ELSEIF,_level,EQ,36,THEN");
                writer.WriteLine("FINISH");
                writer.WriteLine("*ELSEIF,_level,EQ,65,THEN");
                writer.WriteLine("FINISH");
                writer.WriteLine("*ENDIF");
                writer.WriteLine("_DS_PROGRESS = 999");
                writer.WriteLine("!");
                writer.WriteLine("! Parameter information provided by DX");
                writer.WriteLine("!");
                writer.WriteLine("/LOOP");
                List<string> names = new List<string>();
                foreach(var para in parameters)
                {
                    // LINQ First throws InvalidOperationException when the binding has no keys, so
                    // every parameter must be bound to an entity.
                    var binding = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, para, container);
                    var paraRef = binding.Keys.First();
                    var usage = DataModelHelper.GetProperty<ParameterUsage>(context, para, "Usage");
                    var name = paraRef.BaseName;
                    // Inputs, and any other non-output usage, are written as values; output names
                    // are only collected here.
                    if (usage != ParameterUsage.Output)
                    {
                        Quantity value = null;
                        // The value is read under a read lock on the parameter's own container,
                        // which may differ from the container argument.
                        using (context.ContainerReadLock(para.Container))
                        {
                            value = context.Project.GetProperty(para, "Value") as Quantity;
                        }
                        // Parameters whose Value is null or not a Quantity produce no line.
                        if (value != null)
                        {
                            // The invariant culture keeps a dot as decimal separator, e.g. name P1
                            // with value 2.5 gives "LPVAR,P1,2.5".
                            writer.WriteLine("LPVAR,{0},{1}", name, value.Value.ToString(CultureInfo.InvariantCulture));
                        }
                    }
                    else
                    {
                        names.Add(name);
                    }
                }

                writer.WriteLine("FINI");

                // Returns to the processor recorded in _level; level 0 and unlisted levels restore
                // nothing.
                writer.WriteLine("! *** RESTORE PREVIOUS ROUTINE");
                writer.WriteLine("*IF,_level,EQ,17,THEN");
                writer.WriteLine("/PREP7");
                writer.WriteLine("*ELSEIF,_level,EQ,21,THEN");
                writer.WriteLine("/SOLUTION");
                writer.WriteLine("*ELSEIF,_level,EQ,31,THEN");
                writer.WriteLine("/POST1");
                writer.WriteLine("*ELSEIF,_level,EQ,36,THEN");
                writer.WriteLine("/POST26");
                writer.WriteLine("*ELSEIF,_level,EQ,65,THEN");
                writer.WriteLine("/AUX15");
                writer.WriteLine("*ENDIF");
            }            
        }


        /// <summary>
        /// The container and parameters arguments serve only to find which names are outputs; their
        /// values are not read here.
        /// </summary>
        public static void WritePostRunParameterFile(string fileName, IQueryContext context, DataContainerReference container, string parameterFile, DataReferenceSet parameters)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                List<string> names = new List<string>();
                foreach (var para in parameters)
                {
                    var binding = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, para, container);
                    var paraRef = binding.Keys.First();
                    var usage = DataModelHelper.GetProperty<ParameterUsage>(context, para, "Usage");

                    if (usage == ParameterUsage.Output)
                    {
                        names.Add(paraRef.BaseName);
                    }
                }
                writer.WriteLine("! use trailing underscore to hide parameter");
                writer.WriteLine("! check interactive state");
                // The XML dump below runs only when the queried interactive state ANSINTER_ equals
                // 0.
                writer.WriteLine("*get,ANSINTER_,active,,int");
                writer.WriteLine("*if,ANSINTER_,eq,0,then");
                writer.WriteLine("!");
                writer.WriteLine("! Write the DX Output Parameters from MELMEDEX into XML format");
                writer.WriteLine("!");
                // Redirects solver output into parameterFile until the bare /OUTPUT further down
                // restores it.
                writer.WriteLine("/OUTPUT,'{0}'", parameterFile);
                writer.WriteLine("*vwrite");
                writer.WriteLine("('<ParamSets>')");
                writer.WriteLine("*vwrite");
                writer.WriteLine("('<ParameterSet>')");
                // For a name P2 each pass yields a Parameter element holding <Name>P2</Name> and
                // an <InitialValue> element, which ReadParameterFile looks for.
                foreach (string name in names)
                {
                    writer.WriteLine("*vwrite");
                    writer.WriteLine("('<Parameter>')");

                    writer.WriteLine("*vwrite");
                    writer.WriteLine("('   <Name>{0}</Name>')", name);

                    // The Fortran format E17.9 writes the value of the named variable in exponent
                    // notation, 17 characters wide with 9 digits after the point.
                    writer.WriteLine("*vwrite,{0}", name);
                    writer.WriteLine("('   <InitialValue>',E17.9,'</InitialValue>')");

                    writer.WriteLine("*vwrite");
                    writer.WriteLine("('</Parameter>')");                    
                }
                writer.WriteLine("*vwrite");
                writer.WriteLine("('</ParameterSet>')");
                writer.WriteLine("*vwrite");
                writer.WriteLine("('</ParamSets>')");
                writer.WriteLine("/OUTPUT");
                writer.WriteLine("*endif");
            }
        }

        /// <summary>
        /// Values are assigned as Quantity objects with a null unit string, and parameters absent
        /// from the file keep their current value.
        /// </summary>
        public static void ReadParameterFile(string fileName, IFullContext context, DataContainerReference container)
        {
            Dictionary<string,double> result = new Dictionary<string, double>();

            //
            // Read the Output Parameters file
            //
            if (!File.Exists(fileName))
            {
                // A missing file is not an error; nothing is assigned.
                return;
            }
            // Setting XmlResolver to null keeps the reader from fetching any external DTD or
            // entity the file refers to.
            using (XmlReader reader = new XmlTextReader(fileName) { XmlResolver = null })
            {
                string name = string.Empty;
                double value = double.NaN;
                bool isNameElementNext = false;
                bool isValueElementNext = false;
                // A small state machine: a Name or InitialValue start tag sets a flag, and the
                // node read next supplies its text.
                while (!reader.EOF && reader.Read())
                {
                    if (isNameElementNext)
                    {
                        name = reader.Value;
                        isNameElementNext = false;
                    }
                    else if (isValueElementNext)
                    {
                        var valueString = reader.Value;
                        // Number plus AllowExponent accepts surrounding whitespace and an
                        // exponent, so "  0.123456789E+03" parses to 123.456789; any other text
                        // throws InvalidDataException.
                        bool success = double.TryParse(valueString, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out value);
                        if (!success)
                        {
                            throw new InvalidDataException( "Could not parse file contents to a double : " + valueString );
                        }                           
                        isValueElementNext  = false;
                    }

                    // The pair is stored on the Parameter end tag, so the name and value read
                    // inside that element go together.
                    if (reader.Name == "Parameter")
                    {
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            // Dictionary.Add throws ArgumentException if the same name appears in
                            // two Parameter elements.
                            result.Add(name, value);
                        }
                    }
                    else if ((reader.Name == "Name") && (reader.NodeType == XmlNodeType.Element))
                    {
                        isNameElementNext = true;
                    }
                    else if ((reader.Name == "InitialValue") && (reader.NodeType == XmlNodeType.Element))
                    {
                        isValueElementNext = true;
                    }
                }
            }
            
            //
            // assign to parameter set
            //

            DataReferenceSet parameters = GetAllParametersForContainerQuery.InvokeAndWait(context, container);

            // All parameters of the container are visited, inputs included; only those whose base
            // name matches a file entry are changed.
            foreach (DataReference parameter in parameters)
            {
                ParameterizedEntityPropertiesCollection binding = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, parameter, container);
                DataReference paraRef = Melmedex.Utilities.ListOperations.TryFirst(binding.Keys);
                // Parameters whose binding yields no first key are skipped.
                if (paraRef != null)
                {
                    double value;
                    if (result.TryGetValue(paraRef.BaseName, out value))
                    {
                        DataModelHelper.SetProperty(context, paraRef, "Value", new Quantity(value, (string)null));
                    }
                }
            }
         }


        #endregion

    }
}
