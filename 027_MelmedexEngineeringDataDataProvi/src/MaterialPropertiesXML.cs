/*
 * Holds three compile-time string constants, each a complete XML document. Each document has an
 * EngineeringData root at version 12.0, and inside it a MatML_Doc whose Material/BulkDetails lists
 * PropertyData entries. Each entry points through its property attribute to a PropertyDetails id,
 * and through each ParameterValue's parameter attribute to a ParameterDetails id. Those ids are
 * defined in the Metadata block of the same document. Ids are scoped per document: pa1 is
 * Temperature in the first constant but a unitless coefficient in the second, so ids never carry
 * across constants. The class only stores text and does no parsing or validation.
 */
using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// This class contains XML definitions for material properties for a number of popular solvers
    /// </summary>
    internal static class MaterialPropertiesXML
    {

        /// <summary>
        /// Describes property definitions with their limits, occurrence counts and variable roles.
        /// Data of format string "-" marks an empty dependent slot, and each ParameterValue's
        /// "Variable Type" qualifier makes it Dependent or Independent. Entries that repeat a
        /// property id with different "Definition Method" qualifiers are alternative forms of one
        /// property, such as pr17 at 2, 3, 5 and 9 parameters. A repeated parameter with
        /// ED_AppendName gets a suffix, so pr14 lists pa67 three times as " X direction", " Y
        /// direction" and " Z direction". The Loads section's own Metadata redefines pa1 as Time
        /// and pairs five floats with the five integers 2,4,6,8,10.
        /// </summary>
        internal const string MELMEDEX_MATERIAL_PROPERTIES_120 = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
          "<EngineeringData version=\"12.0\" id=\"meta\"><Notes>This file is used to describe all " +
          "properties which are known to MELMEDEX, Inc.</Notes>" +
          "<Materials>" +
          "<MatML_Doc xmlns:xsi=\"http://www.w3.org/2000/10/XMLSchema-instance\" xmlns:melmedex=" +
          "\"http://www.melmedex.com/MatML\"  xsi:schemaLocation =\"http://www.melmedex.com/MatML matml31.xsd\">" +
          "<Material>" +
          "<Glossary>" +
          "<Term><Name>Young's Modulus</Name><Definition>Isotropic Elasticity</Definition>" +
          "<Synonym>Elastic Moduli</Synonym></Term>" +
          "<Term><Name>Resistivity X direction</Name><Synonym>Resitivity X direction</Synonym></Term>" +
          "<Term><Name>Resistivity Y direction</Name><Synonym>Resitivity Y direction</Synonym></Term>" +
          "<Term><Name>Resistivity Z direction</Name><Synonym>Resitivity Z direction</Synonym></Term>" +
          "</Glossary>" +
          "        <BulkDetails>" +
          "<Name>MELMEDEX Engineering Data Property Definition</Name>" +
          "<!--The following PropertyData will create a property with the name from the Metadata (Compressive Ultimate Strength)" +
          "and create one dependent variable of the same name (Compressive Ultimate Strength). The lower limit will be" +
          "the default of -DBL_MAX (-infinity) and an upper limit of DBL_MAX (+infinity) or equivalent.-->" +
          "<PropertyData property=\"pr1\" lowerLimit=\"0.0\" minOccurances=\"1\"><Data format=\"float\">7.8886090522101180541172856528279e-31</Data></PropertyData>" +
          "<!-- The lower limit can be given explicitly as -inf (-infinity) stored as -DBL_MAX and the upper limit can be given" +
          "explicitly as +inf (+infinity) stored as DBL_MAX.  -->" +
          "<PropertyData property=\"pr2\" lowerLimit=\"0.0\" minOccurances=\"1\"><Data format=\"float\">7.8886090522101180541172856528279e-31</Data></PropertyData>" +
          "<!--The following PropertyData will create a property with the name from the Metadata (Density)" +
          "and create two variables.  A dependent variable with the same name as the property (Density)" +
          "and the second a independent variable from the Metadata for pa1 (Temperature)." +
          "The default variable type for the first data is a dependent variable and the subsequent" +
          "parameter values are added as independent." +
          "The lower limit is to be stored as DBL_MIN (greater than zero) or equivalent and the" +
          "upper limit as DBL_MAX (infinity) or equivalent.-->" +

          "<!-- Temperature Dependent Table -->" +
          "<PropertyData property=\"pr3\" lowerLimit=\">0.0\" minOccurances=\"1\" maxOccurances=\"1\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue></PropertyData>" +

          "<!-- TEST PURPOSES " +
          " Polynomial" +
          "<PropertyData property=\"pr3\" lowerLimit=\">0.0\" minOccurances=\"1\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Polynomial</Qualifier>" +
          "<ParameterValue parameter=\"pa78\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"pa4\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"pa5\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"pa6\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"pa7\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data></ParameterValue></PropertyData>-->" +
          "<!-- -->" +
        
          "<PropertyData property=\"pr5\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data></PropertyData>" +
          "<PropertyData property=\"pr6\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data></PropertyData>" +

          "<PropertyData property=\"pr7\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">" +
          "Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa67\" format=\"string\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"pa68\" format=\"string\" lowerLimit=\"0.0\" upperLimit=\"0.5\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "</PropertyData>" +

          "<PropertyData property=\"pr8\" minOccurances=\"1\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Coefficient of Thermal Expansion</Data></ParameterValue>" +
          "</PropertyData>" +

          " <PropertyData property=\"pr9\" lowerLimit=\">0.0\" minOccurances=\"1\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr10\" lowerLimit=\">0.0\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"prefix\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Definition Method\">Isotropic</Qualifier>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
         "</PropertyData>" +

          "<PropertyData property=\"pr10\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"prefix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">Orthotropic</Qualifier>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa69\" format=\"float\" lowerLimit=\">0.0\" >" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> X direction" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa69\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Y direction</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa69\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Z direction</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "</PropertyData>" +

          "<!--The following PropertyData will create a property with the name from the Metadata (Alternating Stress)" +
          "and create three variables.  A dependent variable with the same name as the property (Alternating Stress)." +
          "An independent variable from the Metadata for pa2 (Cycles)" +
          "and then another independent variable from the" +
          "Metadata pa3 (Cycles). The Qualifier tags are used to set the active option for that piece of data.  When" +
          "using this file to create a property the Qualifier contains the options for this data. The flag is that the" +
          "number of qualifier items is greater than the number of Data items.-->" +
          "<PropertyData property=\"pr11\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Qualifier name=\"Definition Method\">R-Ratio</Qualifier>" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Interpolation\">Linear,Semi-Log,Log-Log</Qualifier>" +
          "<ParameterValue parameter=\"pa2a\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa2\" format=\"float\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa3a\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "            </PropertyData>" +
          "<PropertyData property=\"pr11\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Qualifier name=\"Definition Method\">Mean Stress</Qualifier>" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Interpolation\">Linear,Semi-Log,Log-Log</Qualifier>" +
          "<ParameterValue parameter=\"pa2a\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa2\" format=\"float\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">" +
          "Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa3b\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "</PropertyData>" +

          "<PropertyData property=\"pr13\" lowerLimit=\">0.0\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"prefix\">" +
          "<Qualifier name=\"Definition Method\">Isotropic</Qualifier>" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "</PropertyData>" +
       
          "<!--The following PropertyData will create a property with the name from the Metadata (Relative Permeability (Orthotropic))" +
          "and create ten variables.  Nine dependent variables will be created with the names constructed from" +
          "the parameter value name with the AppendName Qualifier appended (e.g. Elastic Modulus - X). An independent variable" +
          "(Temperature) will also be created. -->" +
          "<PropertyData property=\"pr14\" delimiter=\";\" minOccurances=\"1\">" +
          "<Data format=\"string\">-</Data><ParameterValue parameter=\"pa1\" format=\"float\" " +
          "minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">" +
          "Independent</Qualifier></ParameterValue>" +
              "<ParameterValue parameter=\"pa67\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> X direction</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa67\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Y direction</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa67\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> Z direction" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa68\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> XY</Qualifier>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa68\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> YZ</Qualifier>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa68\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> XZ</Qualifier>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +

          "<ParameterValue parameter=\"pa59\" format=\"float\" " +
          " lowerLimit=\">0.0\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> XY</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa59\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> YZ</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa59\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> XZ" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "</PropertyData>" +

          "<!--The following PropertyData will create a property with the name from the Metadata (Mooney-Rivlin) and append" +
          "the AppendName and create multiple dependent variables.  These will all be dependent variables with the names " +
          "coming from the Metadata. The flag is that the Data item" +
          "is marked with \"-\" which indicates that the data is empty.  The Qualifier tags are used to set the active " +
          "option for that piece of data since it is empty.  When using this file to" +
          "create a property the Qualifier contains the options for this data. The flag is that the number of qualifier" +
          "items is greater than the number of Data items. -->" +

          "<PropertyData property=\"pr17\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">2 Parameter</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C10</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data >7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C01</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa9\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Mooney-Rivlin</Data></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr17\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">3 Parameter</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C10</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data >7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C01</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C11</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa9\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Mooney-Rivlin</Data></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr17\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">5 Parameter</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C10</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data >7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C01</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C20</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C11</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C02</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa9\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue><ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Mooney-Rivlin</Data></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr17\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">9 Parameter</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C10</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data >7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C01</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C20</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C11</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C02</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C30</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C21</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C12</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C03</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa9\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue><ParameterValue parameter=\"pa66\" format=\"string\"><Data>Mooney-Rivlin</Data>" +
          "</ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr19\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data></PropertyData>" +
          "<PropertyData property=\"pr20\" lowerLimit=\"0.0\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa79\" format=\"float\" lowerLimit=\"0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr21m\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa20\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa21\" format=\"float\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr21\" minOccurances=\"1\">" +
          "<Data format=\"string\">-</Data><ParameterValue parameter=\"pa22\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa23\" format=\"float\" lowerLimit=\"0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">" +
          "Dependent</Qualifier></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr22\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa22\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa23\" format=\"float\" lowerLimit=\"0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr22m\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa20\" format=\"float\" lowerLimit=\">0.0\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue><ParameterValue parameter=\"pa21\" format=\"float\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue></PropertyData>" +

          "            <PropertyData property=\"pr24\" minOccurances=\"1\"><Data format=\"float\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Coefficient of Thermal Expansion</Data></ParameterValue></PropertyData>" +

          "<PropertyData property=\"pr27\" lowerLimit=\">0.0\" minOccurances=\"1\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data></PropertyData>" +
          "<PropertyData property=\"pr13\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"prefix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">Orthotropic</Qualifier>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa70\" format=\"float\"  lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> X direction</Qualifier>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa70\" format=\"float\" lowerLimit=\"0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> Y direction" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa70\" format=\"float\" lowerLimit=\"0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> Z direction" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue></PropertyData>" +

          "<PropertyData property=\"pr30L\" minOccurances=\"1\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa71\" format=\"float\" maxOccurances=\"1\">" +
          "<Data>0.0</Data><Qualifier name=\"ED_AppendName\"> X direction</Qualifier>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa71\" format=\"float\" lowerLimit=\"0.0\" maxOccurances=\"1\">" +
          "<Data>0.0</Data><Qualifier name=\"ED_AppendName\"> Y direction</Qualifier>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa71\" format=\"float\" lowerLimit=\"0.0\" maxOccurances=\"1\">" +
          "<Data>0.0</Data><Qualifier name=\"ED_AppendName\"> Z direction</Qualifier>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue></PropertyData>" +

          "<PropertyData property=\"pr32\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa73\" format=\"float\" lowerLimit=\">0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> X direction" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa73\" format=\"float\" lowerLimit=\"0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> Y direction" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa73\" format=\"float\" lowerLimit=\"0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> Z direction" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue></PropertyData>" +

          "<PropertyData property=\"pr34m\" minOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa26\" format=\"float\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data>0.0</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +

          "<ParameterValue parameter=\"pa27\" format=\"float\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data>0.0</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "</PropertyData>" +

          "<PropertyData property=\"pr34d\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa26\" format=\"float\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data>0.0</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa27\" format=\"float\" minOccurances=\"1\">" +
          "<Data>0.0</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "</PropertyData>" +

          "<PropertyData property=\"pr36\" minOccurances=\"1\" maxOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa29\" format=\"float\" lowerLimit=\">0.0\" maxOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa30\" format=\"float\" lowerLimit=\">0.0\" maxOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<PropertyData property=\"pr41\" lowerLimit=\">0.0\" minOccurances=\"1\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr37\" lowerLimit=\">0.0\" minOccurances=\"1\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr38\" minOccurances=\"1\">" +
          "<Data format=\"float\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue></PropertyData>" +

          "<PropertyData property=\"pr39\" minOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa82\" format=\"float\" >" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> X direction" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa82\" format=\"float\" >" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> Y direction" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa82\" format=\"float\" >" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> Z direction" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr40\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Display Curve Type\">Strain-Life,Cyclic Stress-Strain</Qualifier>" +
          "<ParameterValue parameter=\"pa31\" format=\"float\" lowerLimit=\"0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa32\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa33\" format=\"float\" lowerLimit=\"0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa34\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa35\" format=\"float\" lowerLimit=\"0.0\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa36\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr46\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa46\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> D1" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<PropertyData property=\"pr47\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">1st Order</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C10</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C01</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Polynomial</Data></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr47\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">2nd Order</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C10</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C01</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C20</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C11</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C02</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Polynomial</Data></ParameterValue>" +
          " </PropertyData>" +
          "<PropertyData property=\"pr47\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">3rd Order</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C10</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C01</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C20</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C11</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C02</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C30</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C21</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C12</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C03</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D3</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Polynomial</Data></ParameterValue>" +

          "            </PropertyData>" +

          "<PropertyData property=\"pr50\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">1st Order</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C10</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Yeoh</Data></ParameterValue>" +
          "            </PropertyData>" +

          "<PropertyData property=\"pr50\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">2nd Order</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C10</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C20</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Yeoh</Data></ParameterValue>" +
          "</PropertyData>" +

          "<PropertyData property=\"pr50\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">3rd Order</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C10</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C20</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C30</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D3</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Yeoh</Data></ParameterValue>" +
          "            </PropertyData>" +

          "<PropertyData property=\"pr53\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">1st Order</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> MU1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8u\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Ogden</Data></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr53\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">2nd Order</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> MU1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8u\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> MU2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8u\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Ogden</Data></ParameterValue>" +
          "</PropertyData>" +

          "<PropertyData property=\"pr53\" minOccurances=\"0\" maxOccurances=\"1\" definitionAffix=\"postfix\">" +
          "<Data format=\"string\">-</Data><Qualifier name=\"Definition Method\">3rd Order</Qualifier>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> MU1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8u\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> MU2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8u\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> MU3</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa8u\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A3</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D3</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Ogden</Data></ParameterValue>" +
          "</PropertyData>" +

          "<PropertyData property=\"pr56u\" minOccurances=\"1\" maxOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa56\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa20\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr56b\" minOccurances=\"1\" maxOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa56\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa20\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr56s\" minOccurances=\"1\" maxOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa56\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa20\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr56v\" minOccurances=\"1\" maxOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa85\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa86\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue></PropertyData>" +

          "<PropertyData property=\"pr62\" minOccurances=\"0\" maxOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<Qualifier name=\"BETA\">true</Qualifier>" +
          "<ParameterValue parameter=\"pa80\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Gasket Model</Data></ParameterValue></PropertyData>" +

          "<PropertyData property=\"pr58\" minOccurances=\"0\" maxOccurances=\"100\" appendFormat=\" #2\">" +
          "<Data format=\"string\">-</Data>" +
          "<Qualifier name=\"BETA\">true</Qualifier>" +
          "<ParameterValue parameter=\"pa75\" format=\"float\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa81\" format=\"float\" lowerLimit=\">0.0\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Gasket Model</Data></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr57\" minOccurances=\"0\" maxOccurances=\"100\" appendFormat=\" #2\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"BETA\">true</Qualifier>" +
          "<ParameterValue parameter=\"pa75\" format=\"float\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"1000\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa60\" format=\"float\"  minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Gasket Model</Data></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr59\" minOccurances=\"1\" maxOccurances=\"100\" appendFormat=\" #2\">" +
          "<Data format=\"string\">-</Data>" +
          "<Qualifier name=\"BETA\">true</Qualifier>" +
          "<ParameterValue parameter=\"pa75\" format=\"float\" lowerLimit=\"0.0\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa1\" format=\"float\" minOccurances=\"0\" maxOccurances=\"100\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Independent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa60\" format=\"float\" minOccurances=\"1\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\" minOccurances=\"1\">" +
          "<Data>Gasket Model</Data></ParameterValue></PropertyData>" +
          "<PropertyData property=\"pr60\" minOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<Qualifier name=\"BETA\">true</Qualifier>" +
          "<ParameterValue parameter=\"pa77\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> XY" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa77\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"ED_AppendName\"> XZ" +
          "</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"string\">" +
          "<Data>Gasket Model</Data></ParameterValue></PropertyData>" +
          "</BulkDetails>" +
          "</Material>" +
          "<Metadata>" +
          "<DataSourceDetails id=\"ds1\" type=\"solver\"><Name>MELMEDEX</Name><Notes>This property data is specific to the " +
          "MELMEDEX, Inc., MELMEDEX solver</Notes></DataSourceDetails>" +
          "<DataSourceDetails id=\"ds2\" type=\"solver\"><Name>SAMCEF</Name><Notes>This property data is " +
          "specific to the SAMTECH s.a., SAMCEF solver</Notes></DataSourceDetails>" +

          "<ParameterDetails id=\"pa1\"><Name>Temperature</Name><Units name=\"Temperature\"><Unit><Name>C</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa2a\"><Name>Alternating Stress</Name><Units name=\"Stress\"><Unit><Name>Pa</Name></Unit>" +
          "</Units></ParameterDetails>" +
          "        <ParameterDetails id=\"pa2\"><Name>Cycles</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa3a\"><Name>R-Ratio</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa3b\"><Name>Mean Stress</Name><Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa4\"><Name>C1</Name><Units system=\"SI\" name=\"Temperature\"><Unit power=\"-1\"><Name>C" +
          "</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa5\"><Name>C2</Name><Units system=\"SI\" name=\"Temperature\"><Unit power=\"-2\"><Name>" +
          "C</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa6\"><Name>C3</Name><Units system=\"SI\" name=\"Temperature\"><Unit power=\"-3\"><Name>C" +
          "</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa7\"><Name>C4</Name><Units system=\"SI\" name=\"Temperature\"><Unit power=\"-4\"><Name>C" +
          "</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa8\"><Name>Material Constant</Name><Units name=\"Stress\"><Unit><Name>Pa</Name></Unit>" +
          "</Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa8u\"><Name>Material Constant</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa9\"><Name>Incompressibility Parameter</Name>" +
          "<Units><Unit power=\"-1\"><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa10\"><Name>Yield Stress</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa11\"><Name>Material Constant Ci</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa12\"><Name>Material Constant &#947;i</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa13\"><Name>Creep Parameter n</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa14\"><Name>Creep Parameter K</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa15\"><Name>Creep Parameter k</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa16\"><Name>Isotropic Hardening Coefficient b</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa17\"><Name>Isotropic Hardening Coefficient Q</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa18\"><Name>Kinematic Hardening Coefficient ca1</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa19\"><Name>Kinematic Hardening Coefficient c1</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa20\"><Name>Stress</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa21\"><Name>Plastic Strain</Name>" +
          "<Units><Unit><Name>m</Name></Unit><Unit power =\"-1\"><Name>m</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa22\"><Name>Yield Strength</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa23\"><Name>Tangent Modulus</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa26\"><Name>Magnetic Flux Density</Name><Units><Unit><Name>T</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa27\"><Name>Magnetic Field Intensity</Name>" +
          "<Units name=\"Magnetic Field Intensity\"><Unit><Name>A</Name></Unit><Unit power =\"-1\"><Name>m</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa28\"><Name>Demagnetic H</Name>" +
          "<Units><Unit><Name>A</Name></Unit><Unit power =\"-1\"><Name>m</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa29\"><Name>Coercive Force</Name>" +
          "<Units><Unit><Name>A</Name></Unit><Unit power =\"-1\"><Name>m</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa30\"><Name>Residual Induction</Name><Units><Unit><Name>T</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa31\"><Name>Strength Coefficient</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa32\"><Name>Strength Exponent</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa33\"><Name>Ductility Coefficient</Name><Unitless/> " +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa34\"><Name>Ductility Exponent</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa35\"><Name>Cyclic Strength Coefficient</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa36\"><Name>Cyclic Strain Hardening Exponent</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa37\"><Name>Hyper Deviatoric Constant</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa38\"><Name>Hyper Deviatoric Constant 2</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa39\"><Name>Hyper Deviatoric Constant 3</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa40\"><Name>Hyper Deviatoric Constant 4</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa41\"><Name>Hyper Deviatoric Constant 5</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa42\"><Name>Hyper Deviatoric Constant 6</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa43\"><Name>Hyper Deviatoric Constant 7</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa44\"><Name>Hyper Deviatoric Constant 8</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa45\"><Name>Hyper Deviatoric Constant 9</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa46\"><Name>Initial Shear Modulus Mu</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa47\"><Name>Incompressibility Parameter</Name>" +
          "<Units><Unit power=\"-1\"><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa50\"><Name>Hyper Constant Mu 1</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa51\"><Name>Hyper Constant Alpha 1</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa52\"><Name>Hyper Constant Mu 2</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa53\"><Name>Hyper Constant Alpha 2</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa54\"><Name>Hyper Constant Mu 3</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa55\"><Name>Hyper Constant Alpha 3</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa56\"><Name>Strain</Name>" +
          "<Units><Unit><Name>m</Name></Unit><Unit power =\"-1\"><Name>m</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa57\"><Name>Elastic Modulus</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa59\"><Name>Shear Modulus</Name><Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "          </ParameterDetails>" +
          "<ParameterDetails id=\"pa60\"><Name>Pressure</Name><Units><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa61\"><Name>Molecular Weight</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa62\"><Name>Volume</Name>" +
          "<Units><Unit power=\"3\"><Name>m</Name></Unit><Unit power=\"-1\"><Name>kg</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa63\"><Name>Density</Name>" +
          "<Units system=\"SI\" name=\"Density\"><Unit><Name>kg</Name></Unit><Unit power=\"-3\"><Name>m</Name></Unit>" +
          "</Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa64\"><Name>Specific Enthalpy</Name>" +
          "<Units><Unit><Name>kJ</Name></Unit><Unit power=\"-1\"><Name>kg</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa65\"><Name>Specific Entropy</Name>" +
          "<Units><Unit><Name>kJ</Name></Unit><Unit power=\"-1\"><Name>kg</Name></Unit>" +
          "<Unit power=\"-1\"><Name>K</Name></Unit>          </Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa66\"><Name>Material Property</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa67\"><Name>Young&apos;s Modulus</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa68\"><Name>Poisson&apos;s Ratio</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa69\"><Name>Thermal Conductivity</Name>" +
          "<Units system=\"SI\" name=\"Thermal Conductivity\"><Unit><Name>W</Name></Unit><Unit power=\"-1\"><Name>m</Name></Unit>" +
          "<Unit power=\"-1\"><Name>C</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa70\"><Name>Resistivity</Name>" +
          "<Units><Unit><Name>ohm</Name></Unit><Unit><Name>m</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa71\"><Name>Relative Permeability</Name><Unitless/>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa72\"><Name>B-H Curve (Orthotropic)</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa73\"><Name>Relative Permittivity</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa74\"><Name>PropertyDataId</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa75\"><Name>Closure</Name><Units system=\"SI\" name=\"Length\" power=\"1e-3\">" +
          "<Unit><Name>m</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa76\"><Name>Slope</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa77\"><Name>Transverse Shear</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa78\"><Name>Constant Term</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa79\"><Name>k-Matrix Damping Multiplier</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa80\"><Name>Maximum Tension Stress</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa81\"><Name>Unloading Slope</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa82\"><Name>Seebeck Coefficient</Name>" +
          "<Units><Unit><Name>V</Name></Unit><Unit power =\"-1\"><Name>C</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa83\"><Name>Ramburg Osgood Coefficient</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa84\"><Name>Ramburg Osgood Exponent</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa85\"><Name>Volume Ratio</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa86\"><Name>Hydrostatic Pressure</Name>" +
          "<Units system=\"SI\" name=\"Pressure\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<PropertyDetails id=\"pr1\"><Name>Compressive Ultimate Strength</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr2\"><Name>Compressive Yield Strength</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr3\"><Name>Density</Name>" +
          "<Units system=\"SI\" name=\"Density\"><Unit><Name>kg</Name></Unit><Unit power=\"-3\"><Name>m</Name></Unit>" +
          "</Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr5\"><Name>Tensile Yield Strength</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr6\"><Name>Tensile Ultimate Strength</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr7\"><Name>Isotropic Elasticity</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr8\"><Name>Coefficient of Thermal Expansion</Name>" +
          "<Units name=\"InvTemp1\"><Unit power=\"-1\"><Name>C</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr9\"><Name>Specific Heat</Name>" +
          "<Units name=\"Specific Heat Capacity\"><Unit><Name>J</Name></Unit><Unit power=\"-1\"><Name>kg</Name>" +
          "</Unit><Unit power=\"-1\"><Name>C</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr10\"><Name>Thermal Conductivity</Name>" +
          "<Units system=\"SI\" name=\"Thermal Conductivity\"><Unit><Name>W</Name></Unit><Unit power=\"-1\"><Name>m</Name></Unit>" +
          "<Unit power=\"-1\"><Name>C</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr11\"><Name>Alternating Stress</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr13\"><Name>Resistivity</Name>" +
          "<Units><Unit><Name>ohm</Name></Unit><Unit><Name>m</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr14\"><Name>Orthotropic Elasticity</Name>" +
          "<Units name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr17\"><Name>Mooney-Rivlin</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr19\"><Name>Constant Damping Coefficient</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr20\"><Name>Damping Factor (&#x03B2;)</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr21\"><Name>Bilinear Isotropic Hardening</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr21m\"><Name>Multilinear Isotropic Hardening</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr22\"><Name>Bilinear Kinematic Hardening</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr22m\"><Name>Multilinear Kinematic Hardening</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr24\"><Name>Reference Temperature</Name>" +
          "<Units name=\"Temperature\"><Unit><Name>C</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr27\"><Name>Relative Permeability</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr29\"><Name>Orthotropic Resistivity</Name>" +
          "<Units><Unit><Name>ohm</Name></Unit><Unit><Name>m</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr30L\"><Name>Relative Permeability (Orthotropic)</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr32\"><Name>Orthotropic Permittivity</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr34m\"><Name>B-H Curve</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr34d\"><Name>Demagnetization B-H Curve</Name><Unitless/></PropertyDetails>" +
          "        <PropertyDetails id=\"pr36\"><Name>Coercive Force &#38; Residual Induction</Name>" +
          "<Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr37\"><Name>Electric Loss Tangent</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr38\"><Name>Seebeck Coefficient</Name>" +
          "<Units><Unit><Name>V</Name></Unit><Unit power =\"-1\"><Name>C</Name></Unit></Units></PropertyDetails>" +
          "<PropertyDetails id=\"pr39\"><Name>Orthotropic Seebeck Coefficient</Name>" +
          "<Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr40\">" +
          "<Name>Strain-Life Parameters</Name>" +
          "<Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr41\"><Name>Relative Permittivity</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr46\"><Name>Neo-Hookean</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr47\"><Name>Polynomial</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr50\"><Name>Yeoh</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr53\"><Name>Ogden</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr56u\"><Name>Uniaxial Test Data</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr56b\"><Name>Biaxial Test Data</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr56s\"><Name>Shear Test Data</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr56v\"><Name>Volumetric Test Data</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr57\"><Name>Nonlinear Unloading</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr58\"><Name>Linear Unloading</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr59\"><Name>Compression</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr60\"><Name>Transverse Shear</Name><Unitless/>" +
          "</PropertyDetails>" +
          "<PropertyDetails id=\"pr61\"><Name>Steam Table</Name>" +
          "<Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr62\"><Name>Gasket Parameters</Name>" +
          "<Unitless/></PropertyDetails>" +
          "</Metadata>" +

// Done with the materials section of the material library

          "</MatML_Doc>" +
          "</Materials>" +
          "<Loads>" +
          "<Load_Doc>" +
          "<Note>This schema will be defined based on the MatML_DOC schema</Note>" +

          "<Load>" +
          "<LoadDetails><Name>Pressure On Top</Name><Class><Name>Pressure</Name></Class>" +
          "<LoadData detail=\"ld1\" technique=\"mt1\" source=\"ds1\"><Data format=\"float\">" +
          ".0011,.0018,.0023,.0027,.0029" +
          "</Data>" +
          "<ParameterValue parameter=\"pa1\" format=\"integer\">" +
          "<Data>2,4,6,8,10</Data>" +
          "</ParameterValue></LoadData></LoadDetails>" +
          "</Load>" +
          "<Metadata>" +
          "<ParameterDetails id=\"pa1\"><Name>Time</Name><Units name=\"s\" description=\"seconds\">" +
          "<Unit><Name>s</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<LoadDetails id=\"ld1\" type=\"mechanical\"><Name>Pressure</Name><Units system=\"SI\" " +
          "name=\"MPa\" description=\"pascals\"><Unit><Name>MPa</Name></Unit></Units></LoadDetails>" +
          "</Metadata>" +
          "</Load_Doc>" +

          "    </Loads>" +
          "</EngineeringData>";

        /// <summary>
        /// Second document. A Glossary maps term names to synonyms, and several terms share the
        /// synonym "yield stress". A Qualifier whose text is comma-separated lists the choices, so
        /// "Strain Rate Correction" with "First-Order,None" offers two options. The string
        /// parameter pa94 tags related PropertyData entries with a shared model name, which groups
        /// the pr33 to pr36 entries under one label. Some Data values are non-trivial defaults: 1.0
        /// for pa14, 1.0E20 for the failure thresholds, and -1.0E+20 under upperLimit 0.0 for pa90.
        /// Its embedded NOTES comments travel inside the string itself.
        /// </summary>
        internal const string AUTODYN_MATERIAL_PROPERTIES_120 = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
          "<EngineeringData version=\"12.0\" id=\"meta\"><Notes>This file is used to describe all " +
          "properties which are known for the AUTODYN solver.Look for the string NOTES throught out the file for explanation of uses.</Notes>" +
          "<Materials>" +
          "<MatML_Doc xmlns:xsi=\"http://www.w3.org/2000/10/XMLSchema-instance\" xmlns:melmedex=" +
          "\"http://www.melmedex.com/MatML\"  xsi:schemaLocation =\"http://www.melmedex.com/MatML matml31.xsd\">" +
          "<Material>" +
          "<Glossary>" +
          "<Term><Name>Initial Shear Modulus Mu</Name><Definition>Initial Shear Modulus Mu</Definition>" +
          "<Synonym>shear modulus</Synonym></Term>" +
          "<Term><Name>Steinberg Guinan Strength</Name><Definition>Steinberg Guinan Strength</Definition>" +
          "<Synonym>Steinberg Guinan</Synonym></Term>" +
          "<Term><Name>Incompressibility Parameter D1</Name><Definition>Incompressibility Parameter D1</Definition>" +
          "<Synonym>comp. coeff. d</Synonym></Term>" +
          "<Term><Name>Initial Yield Stress A</Name><Definition>Initial Yield Stress A</Definition>" +
          "<Synonym>yield stress</Synonym></Term>" +
          "<Term><Name>Initial Yield Stress Y</Name><Definition>Initial Yield Stress Y</Definition>" +
          "<Synonym>yield stress</Synonym></Term>" +
          "<Term><Name>Yield Strength</Name><Definition>Yield Strength</Definition>" +
          "<Synonym>yield stress</Synonym></Term>" +
          "</Glossary>" +

          "<BulkDetails>" +

          "<!-- NOTESThe following Name tag can NOT be changed-->" +
          "<Name>MELMEDEX Engineering Data Property Definition</Name>" +

          "<!-- NOTESThe property name is defined in the MetaData section and referenced by the property" +
          "attribute.For the cases where the material model can be prescribed in two ways use a Qualifier tag " +
          "with the name \"Definition Method\" to distinguish. This will be" +
          "displayed in the UI as a choice in the property/details view or perhaps as" +
          "two seperate items in the toolbox.The Data tag is always dependent data BUT doesn't have to be given. " +
          "The variable name is defined in the MetaData section and referenced by the parameter" +
          "attribute. The order of the ParameterValue tags will order the variables in the UI." +
          "The Qualifier name attribute \"Variable Type\" is used to identify the parameter value" +
          "as \"Dependent\" data or \"Independent\" data.-->" +

          "<PropertyData property=\"pr1\" minOccurances=\"0\" maxOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Linear</Qualifier>" +
          "<ParameterValue parameter=\"pa1\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa2\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa3\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa4\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr1\" minOccurances=\"0\" maxOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Bilinear</Qualifier>" +
          "<ParameterValue parameter=\"pa1\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa2\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa3\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa7\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa8\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa5\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa6\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<!-- NOTESTo provide options for a Property/Model use a Qualifier tag.  The" +
          "name attribute will be shown in the UI and the comma seperated items" +
          "will be displayed as choices to the user." +
          "The same approach can be used were a variable needs to have optons." +
          "-->" +
          "<!--Johnson Cook-->" +
          "<PropertyData property=\"pr2\" minOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<!--<Qualifier name=\"Display Curve For\">Strain Rate,Temperature</Qualifier>-->" +
          "<Qualifier name=\"Strain Rate Correction\">First-Order,None</Qualifier>" +
          "<ParameterValue parameter=\"pa15\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa9\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa10\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa11\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa12\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa13\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa14\" format=\"float\">" +
          "<Data>1.0</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> (/sec)</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<!-- Cowper Symonds -->" +
          "<PropertyData property=\"pr3\" minOccurances=\"1\">" +
          "<Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Strain Rate Correction\">First-Order,None</Qualifier>" +
          "<ParameterValue parameter=\"pa93\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> A</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa9\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> B</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa10\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> n</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa11\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa11\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> q</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "</PropertyData>" +

          "<PropertyData property=\"pr4\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa93\" lowerLimit=\"0.0\" format=\"float\"><Data>0.0</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> Y</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa19\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> Ymax</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa9u\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa10\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> n</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "</ParameterValue>" +
          "<ParameterValue parameter=\"pa16\" lowerLimit=\"0.0\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> G'P</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa17\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> G'T</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa18\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> Y'P</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa13\" format=\"float\">" +
          "<Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> Tmelt</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<!-- Zerilli Armstrong -->" +
          "<PropertyData property=\"pr5\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Display Curve For\">Strain Rate,Temperature</Qualifier>" +
          "<ParameterValue parameter=\"pa93\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Y</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa9b\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa9c\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa9d\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C3</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa9e\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C4</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa9f\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C5</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa9g\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa14\" format=\"float\"><Data>1.0</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> (/sec)</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<!-- Drucker Prager -->" +
          "<PropertyData property=\"pr6\" minOccurances=\"0\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Linear</Qualifier>" +
          "<ParameterValue parameter=\"pa20a\" lowerLimit=\"0.0\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa20\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr6\" minOccurances=\"0\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Stassi</Qualifier>" +
          "<ParameterValue parameter=\"pa21\" lowerLimit=\"0.0\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier><Qualifier name=\"ED_AppendName\"> Y0</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa22\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr6\" minOccurances=\"0\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Piecewise</Qualifier>" +
          "<ParameterValue parameter=\"pa57\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier><Qualifier name=\"ED_AppendName\"> P</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa79\" lowerLimit=\"0.0\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier><Qualifier name=\"ED_AppendName\"> Y</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<!-- Johnson Holmquist Strength -->" +
          "<PropertyData property=\"pr7\" minOccurances=\"0\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Continuous</Qualifier>" +
          "<ParameterValue parameter=\"pa23\" lowerLimit=\"0.0\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> HEL</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa24\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa25\" lowerLimit=\"0.0\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> N</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa11\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa26\" lowerLimit=\"0.0\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> B</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa27\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> m</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa28\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> SFMAX</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa92\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> B</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa91\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> T</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\"><Data>Johnson-Holmquist Strength</Data></ParameterValue>" +
          "<Qualifier name=\"Failure Type\">Gradual,Instantaneous</Qualifier>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr7\" minOccurances=\"0\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Segmented</Qualifier>" +
          "<ParameterValue parameter=\"pa23\" lowerLimit=\"0.0\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> HEL</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa29\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> S1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa29\" lowerLimit=\"0.0\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> P1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa29\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> S2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa29\" lowerLimit=\"0.0\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> P2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa11\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> C</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa33\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> SFMAX</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa34\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> &#x03B1;</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> EFMAX D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> P3 D2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa92\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> B</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa91\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> T</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\"><Data>Johnson-Holmquist Strength</Data></ParameterValue>" +
          "</PropertyData>" +

          "<!-- RHT Concrete Strength -->" +
          "<PropertyData property=\"pr8\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Use cap on Elastic Surface\">Yes,No</Qualifier>" +
          "<ParameterValue parameter=\"pa81\" lowerLimit=\"0.0\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> fc</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa82\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> ft/fc</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa83\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> fs/fc</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa35\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa36\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> n</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa37\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Q2.0</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa38\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> BQ</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa95\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> </Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa40\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\">/ft</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa40\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\">/fc</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa26\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> B</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa27\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> m</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa42\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> &#x03B1;</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa43\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> &#x03B4;</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa28\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> SFMAX</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa74\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa75\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<!--  MO Granular Pressure Hardening -->" +
          "<PropertyData property=\"pr9\" minOccurances=\"1\" maxOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Pressure Hardening</Qualifier>" +
          "<ParameterValue parameter=\"pa57\" format=\"float\" minOccurances=\"1\" ><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa79\" format=\"float\" minOccurances=\"1\" ><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\" minOccurances=\"1\" ><Data>MO Granular</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!--  MO Granular Density Hardening -->" +
          "<PropertyData property=\"pr9\" minOccurances=\"1\" maxOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Density Hardening</Qualifier>" +
          "<ParameterValue parameter=\"pa56\" format=\"float\" minOccurances=\"1\" ><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa79\" format=\"float\" minOccurances=\"1\" ><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\" minOccurances=\"1\" ><Data>MO Granular</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!-- MO Granular Variable Shear Modulus-->" +
          "<PropertyData property=\"pr9\" minOccurances=\"1\" maxOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Variable Shear Modulus</Qualifier>" +
          "<ParameterValue parameter=\"pa56\" format=\"float\" minOccurances=\"1\" ><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa80\" format=\"float\" minOccurances=\"1\" ><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\" minOccurances=\"1\" ><Data>MO Granular</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!-- MO Granular Failure -->" +
          "<!-- Removed MO Granular Failure Property for R12 Release. Onyx Defect ID: 77995-->" +
          "<!--<PropertyData property=\"pr9\" minOccurances=\"1\" maxOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Failure</Qualifier>" +
          "<ParameterValue parameter=\"pa20\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa76\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa77\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa78\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\"><Data>MO Granular</Data></ParameterValue></PropertyData>-->" +

          "<!--Viscoelastic-->" +
          "<PropertyData property=\"pr14\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa47\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> G0</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa48\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<!-- Ploynomial EOS -->" +
          "<PropertyData property=\"pr15\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa50\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa50\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa50\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> A3</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa51\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> B0</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa51\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> B1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa50\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> T1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa50\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> T2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<!--Plastic Strain Failure-->" +
          "<PropertyData property=\"pr19\" minOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<ParameterValue parameter=\"pa58\" format=\"float\"><Data>1.0E20</Data>" +
          "<Qualifier name=\"ED_AppendName\"> EPS</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<!--Prinicipal Stress Failure-->" +
          "<PropertyData property=\"pr20\" minOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<ParameterValue parameter=\"pa59\" format=\"float\"><Data>1.0E20</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa60\" format=\"float\"><Data>1.0E20</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<!--Prinicipal Strain Failure-->" +
          "<PropertyData property=\"pr21\" minOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<ParameterValue parameter=\"pa61\" format=\"float\"><Data>1.0E+20</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa62\" format=\"float\"><Data>1.0E+20</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<!--Stochastic Failure-->" +
          "<PropertyData property=\"pr22\" minOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<Qualifier name=\"Distribution Type\">Fixed Seed,Random Seed</Qualifier>" +
          "<ParameterValue parameter=\"pa63\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> &#x03B3;</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa64\" format=\"float\"><Data>0.1</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<!--Crack Softening Failure-->" +
          "<PropertyData property=\"pr23\" minOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<Qualifier name=\"Flow Rule\">No Bulking,Radial Return,Bulking Associative</Qualifier>" +
          "<ParameterValue parameter=\"pa65\" format=\"float\"><Data>0.0</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Gf</Qualifier>" +
          "<!--<Qualifier name=\"Variable Type\">Independent</Qualifier>--></ParameterValue>" +
          "</PropertyData>" +
          "<!--Johnson Cook Failure-->" +
          "<PropertyData property=\"pr24\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D3</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D4</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa66\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> D5</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa13\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa14\" format=\"float\"><Data>1.0</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier>" +
          "<Qualifier name=\"ED_AppendName\"> (/sec)</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<!--Grady Spall Failure-->" +
          "<PropertyData property=\"pr25\" minOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<ParameterValue parameter=\"pa71\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!-- RHT Concrete Failure -->" +
          "<PropertyData property=\"pr26\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Tensile Failure\">Hydro(Pmin),Principal Stress</Qualifier>" +
          "<ParameterValue parameter=\"pa72\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> 1</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa73\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> 2</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa74\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa75\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<!--P-alpha(Energy Dependent)-->" +
          "<PropertyData property=\"pr28\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa84\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa85\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa87\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Pe</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa88\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> Ps</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa89\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"ED_AppendName\"> n</Qualifier><Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<!--Tensile Pressure Failure-->" +
          "<PropertyData property=\"pr29\" minOccurances=\"1\"><Data format=\"float\">-</Data>" +
          "<ParameterValue parameter=\"pa90\" format=\"float\" upperLimit=\"0.0\"><Data>-1.0E+20</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +

          "<!-- Crushable Foam -->" +
          "<PropertyData property=\"pr31\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa46\" format=\"float\" minOccurances=\"1\"><Data>0.0</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa45\" format=\"float\" minOccurances=\"1\"><Data>0.0</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\"><Data>Crushable Foam</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr30\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa44\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\"><Data>Crushable Foam</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!-- Crushable Foam -->" +

          "<!-- Compaction EOS -->" +
          "<!--Compaction EOS Linear Unloading-Solid Density-Tabular Data of Density and Pressure-Tabular Data for Linear Unloading" +
          "Compaction EOS Non-Linear Unloading-Solid Density-Tabular Data of Density and Pressure-Tabular Data for Non-Linear Unloading-->" +
          "<!--Solid Density-->" +
          "<PropertyData property=\"pr36\" minOccurances=\"0\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Linear</Qualifier>" +
          "<ParameterValue parameter=\"pa84\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\"><Data>Compaction EOS</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr36\" minOccurances=\"0\" maxOccurances=\"1\">" +
          "<Qualifier name=\"Definition Method\">Non-Linear</Qualifier><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa84\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\"><Data>Compaction EOS</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!--Density Vs Pressure-->" +
          "<PropertyData property=\"pr33\" minOccurances=\"0\" maxOccurances=\"1\">" +
          "<Qualifier name=\"Definition Method\">Linear</Qualifier><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa57\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa56\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\" minOccurances=\"1\"><Data>Compaction EOS</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!--Density Vs Pressure-->" +
          "<PropertyData property=\"pr33\" minOccurances=\"0\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Non-Linear</Qualifier>" +
          "<ParameterValue parameter=\"pa57\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa56\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\" minOccurances=\"1\"><Data>Compaction EOS</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!-- Density Vs Soundspeed-->" +
          "<PropertyData property=\"pr34\" minOccurances=\"0\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Linear</Qualifier>" +
          "<ParameterValue parameter=\"pa85a\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa56\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\" minOccurances=\"1\"><Data>Compaction EOS</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!--Density Vs Bulk Modulus-->" +
          "<PropertyData property=\"pr35\" minOccurances=\"0\" maxOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<Qualifier name=\"Definition Method\">Non-Linear</Qualifier>" +
          "<ParameterValue parameter=\"pa86\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa56\" format=\"float\" minOccurances=\"1\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Independent</Qualifier></ParameterValue>" +
          "<ParameterValue parameter=\"pa94\" format=\"string\" minOccurances=\"1\"><Data>Compaction EOS</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!-- Compaction EOS -->" +

          "<!--Bulk Modulus-->" +
          "<PropertyData property=\"pr38\" lowerLimit=\"0.0\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa86\" format=\"float\" lowerLimit=\"0.0\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "<!--Shear Modulus-->" +
          "<PropertyData property=\"pr39\" lowerLimit=\"0.0\" minOccurances=\"1\"><Data format=\"string\">-</Data>" +
          "<ParameterValue parameter=\"pa80\" format=\"float\" lowerLimit=\"0.0\"><Data>7.8886090522101180541172856528279e-31</Data>" +
          "<Qualifier name=\"Variable Type\">Dependent</Qualifier></ParameterValue>" +
          "</PropertyData>" +
          "</BulkDetails>" +
          "</Material>" +
          "<Metadata>" +
          "<DataSourceDetails id=\"ds1\" type=\"solver\"><Name>AUTODYN</Name><Notes>This property data is specific to the " +
          "MELMEDEX, Inc., AUTODYN solver</Notes></DataSourceDetails>" +
          "<ParameterDetails id=\"pa1\"><Name>Gruneisen Coefficient</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa2\"><Name>Parameter C1</Name>" +
          "<Units system=\"SI\" name=\"Velocity\"><Unit><Name>m</Name></Unit><Unit power=\"-1\"><Name>s</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa7\"><Name>Parameter C2</Name>" +
          "<Units system=\"SI\" name=\"Velocity\"><Unit><Name>m</Name></Unit><Unit power=\"-1\"><Name>s</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa3\"><Name>Parameter S1</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa8\"><Name>Parameter S2</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa4\"><Name>Parameter Quadratic S2</Name>" +
          "<Units system=\"SI\" name=\"Shock Velocity\"><Unit><Name>s</Name></Unit><Unit power=\"-1\"><Name>m</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa5\"><Name>Relative Volume VB/V0</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa6\"><Name>Relative Volume VE/V0</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa9\"><Name>Hardening Constant</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa9u\"><Name>Hardening Constant B</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa9a\"><Name>Hardening Constant</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa9b\"><Name>Hardening Constant#1</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa9c\"><Name>Hardening Constant#2</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa9d\"><Name>Hardening Constant#3</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa9e\"><Name>Hardening Constant#4</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa9f\"><Name>Hardening Constant#5</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa9g\"><Name>Hardening Constant n</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa10\"><Name>Hardening Exponent</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa11\"><Name>Strain Rate Constant</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa12\"><Name>Thermal Softening Exponent</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa13\"><Name>Melting Temperature</Name>" +
          "<Units system=\"SI\" name=\"Temperature\"><Unit><Name>C</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa14\"><Name>Reference Strain Rate</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa15\"><Name>Initial Yield Stress</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa16\"><Name>Derivative dG/dP</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa17\"><Name>Derivative dG/dT</Name>" +
          "<Units system=\"SI\"><Unit><Name>Pa</Name></Unit><Unit power=\"-1\"><Name>K</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa18\"><Name>Derivative dY/dP</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa19\"><Name>Maximum Yield Stress</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<!-- Begin Drucker Prager -->" +
          "<ParameterDetails id=\"pa20\"><Name>Slope (degrees)</Name><!-- <Name>Slope</Name>--><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa20a\"><Name>Yield Stress (at Zero Pressure)</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa21\"><Name>Yield Stress Uniaxial Tension</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa22\"><Name>Yield Stress Uniaxial Compression</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<!-- End Drucker Prager -->" +
          "<!-- Begin Johnson Holmquist -->" +
          "<ParameterDetails id=\"pa23\"><Name>Hugoniot Elastic Limit</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa24\"><Name>Intact Strength Constant</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa25\"><Name>Intact Strength Exponent</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa26\"><Name>Fracture Strength Constant</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa27\"><Name>Fracture Strength Exponent</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa28\"><Name>Maximum Fracture Strength Ratio</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa29\"><Name>Intact Strength Constant</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa30\"><Name>Intact Strength Constant</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa31\"><Name>Intact Strength Constant</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa32\"><Name>Intact Strength Constant</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa33\"><Name>Maximum Fracture Strength</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa34\"><Name>Failed Strength Constant</Name><Unitless/></ParameterDetails>" +
          "<!-- End Johnson Holmquist -->" +
          "<!-- Begin RHT Concrete Failure -->" +
          "<ParameterDetails id=\"pa35\"><Name>Intact Failure Surface Constant</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa36\"><Name>Intact Failure Surface Exponent</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa37\"><Name>Tension/Compression Meridian Ratio</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa38\"><Name>Brittle to Ductile Transition</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa39\"><Name>G (elasticity)/(elasticity-plasticity)</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa40\"><Name>Elastic Strength</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa42\"><Name>Compressive Strain Rate Exponent</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa43\"><Name>Tensile Strain Rate Exponent</Name><Unitless/></ParameterDetails>" +
          "<!-- End RHT Concrete Failure -->" +
          "<!-- Begin Crushable Foam -->" +
          "<ParameterDetails id=\"pa44\"><Name>Maximum Tensile Stress</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<!-- End Crushable Foam -->" +
          "<!-- Begin Crushable Foam Compaction Curve -->" +
          "<ParameterDetails id=\"pa45\"><Name>ln(Volumetric Strain)</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa46\"><Name>Maximum Principal Stress</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa46a\"><Name>Maximum Tensile Stress</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<!-- End Crushable Foam Compaction Curve -->" +
          "<!-- Begin Visco Elastic -->" +
          "<ParameterDetails id=\"pa47\"><Name>Instantaneous Shear Modulus (High Rate)</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa48\"><Name>Viscoelastic Decay Constant</Name>" +
          "<Units><Unit power=\"-1\"><Name>s</Name></Unit></Units></ParameterDetails>" +
          "<!-- End Visco Elastic -->" +
          "<!-- Begin Polynomial EOS -->" +
          "<ParameterDetails id=\"pa50\"><Name>Parameter</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa51\"><Name>Parameter</Name><Unitless/></ParameterDetails>" +
          "<!-- End Polynomial EOS -->" +
          "<!-- Begin Compaction EOS -->" +
          "<!-- Begin Compaction Loading Curve -->" +
          "<ParameterDetails id=\"pa56\"><Name>Density</Name>" +
          "<Units system=\"SI\" name=\"Density\"><Unit><Name>kg</Name></Unit><Unit power=\"-3\"><Name>m</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa57\"><Name>Pressure</Name><Units><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<!-- End Compaction Loading Curve -->" +
          "<!--Begin Compaction Unloading Curve-->" +
          "<ParameterDetails id=\"pa84\"><Name>Solid Density</Name>" +
          "<Units system=\"SI\" name=\"Density\"><Unit><Name>kg</Name></Unit><Unit power=\"-3\"><Name>m</Name></Unit></Units>" +
          "</ParameterDetails>" +
          "<ParameterDetails id=\"pa85\"><Name>Porous Soundspeed</Name>" +
          "<Units><Unit><Name>m</Name></Unit><Unit power=\"-1\"><Name>s</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa85a\"><Name>Soundspeed</Name>" +
          "<Units><Unit><Name>m</Name></Unit><Unit power=\"-1\"><Name>s</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa86\"><Name>Bulk Modulus</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<!--End Compaction Unloading Curve-->" +
          "<!-- End Compaction EOS -->" +
          "<!-- Begin Plastic Strain -->" +
          "<ParameterDetails id=\"pa58\"><Name>Maximum Equivalent Plastic Strain</Name><Unitless/></ParameterDetails>" +
          "<!-- End Plastic Strain -->" +
          "<!-- Begin Principal Stress -->" +
          "<ParameterDetails id=\"pa59\"><Name>Maximum Tensile Stress</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa60\"><Name>Maximum Shear Stress</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<!-- End Principal Stress -->" +
          "<!-- Begin Principal Strain -->" +
          "<ParameterDetails id=\"pa61\"><Name>Maximum Principal Strain</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa62\"><Name>Maximum Shear Strain</Name><Unitless/></ParameterDetails>" +
          "<!-- End Principal Strain -->" +
          "<!-- Begin Stochastic Failure -->" +
          "<ParameterDetails id=\"pa63\"><Name>Stochastic Variance</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa64\"><Name>Minimum Failure Fraction</Name><Unitless/></ParameterDetails>" +
          "<!-- End Stochastic Failure -->" +
          "<!-- Begin Crack Softening -->" +
          "<ParameterDetails id=\"pa65\"><Name>Fracture Energy</Name>" +
          "<Units><Unit><Name>J</Name></Unit><Unit power=\"-2\"><Name>m</Name></Unit></Units></ParameterDetails>" +
          "<!-- End Crack Softening -->" +
          "<!-- Begin Johnson Cook Failure -->" +
          "<ParameterDetails id=\"pa66\"><Name>Damage Constant</Name><Unitless/></ParameterDetails>" +
          "<!-- End Johnson Cook Failure -->" +
          "<!-- Begin Grady Spall -->" +
          "<ParameterDetails id=\"pa71\"><Name>Critical Strain Value</Name><Unitless/></ParameterDetails>" +
          "<!-- End Grady Spall -->" +
          "<!-- Begin RHT Concrete Failure -->" +
          "<ParameterDetails id=\"pa72\"><Name>Damage Constant 1</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa73\"><Name>Damage Constant 2</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa74\"><Name>Minimum Strain to Failure</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa75\"><Name>Residual Shear Modulus Fraction</Name><Unitless/></ParameterDetails>" +
          "<!-- End RHT Concrete Failure -->" +
          "<!-- Begin MO Granular Failure -->" +
          "<ParameterDetails id=\"pa76\"><Name>Heal Exponential</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa77\"><Name>Initial Failure Density</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa78\"><Name>Initial Fraction of Yield</Name><Unitless/></ParameterDetails>" +
          "<!-- End MO Granular Failure -->" +
          "<ParameterDetails id=\"pa79\"><Name>Yield Stress</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa80\"><Name>Shear Modulus</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<!-- Begin RHT Concrete Strength -->" +
          "<ParameterDetails id=\"pa81\"><Name>Compressive Strength</Name><Units><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa82\"><Name>Tensile Strength</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa83\"><Name>Shear Strength</Name><Unitless/></ParameterDetails>" +
          "<!-- End RHT Concrete Strength -->" +
          "<!--Begin P-alpha -->" +
          "<ParameterDetails id=\"pa87\"><Name>Initial Compaction Pressure</Name><Units><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa88\"><Name>Solid Compaction Pressure</Name><Units><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa89\"><Name>Compaction Exponent</Name><Unitless/></ParameterDetails>" +
          "<!--End P-alpha -->" +
          "<!-- Begin Tensile Pressure Failure -->" +
          "<ParameterDetails id=\"pa90\"><Name>Maximum Tensile Pressure</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<!-- End Tensile Pressure Failure -->" +
          "<!-- Begin Damage Law Parameters for Johnson Holmquist -->" +
          "<ParameterDetails id=\"pa91\"><Name>Hydrodynamic Tensile Limit</Name>" +
          "<Units system=\"SI\" name=\"Pressure\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa92\"><Name>Bulking Constant</Name><Unitless/></ParameterDetails>" +
          "<!-- End Damage Law Parameters for Johnson Holmquist -->" +
          "<ParameterDetails id=\"pa93\"><Name>Initial Yield Stress</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>" +
          "<ParameterDetails id=\"pa94\"><Name>Material Property</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"pa95\"><Name>Hardening Slope</Name><Unitless/></ParameterDetails>" +
          "<PropertyDetails id=\"pr1\"><Name>Shock EOS</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr2\"><Name>Johnson Cook Strength</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr3\"><Name>Cowper Symonds Strength</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr4\"><Name>Steinberg Guinan Strength</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr5\"><Name>Zerilli Armstrong Strength</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr6\"><Name>Drucker-Prager Strength</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr7\"><Name>Johnson-Holmquist Strength</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr8\"><Name>RHT Concrete Strength</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr9\"><Name>MO Granular</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr9a\"><Name>Pressure Hardening</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr9b\"><Name>Density Hardening</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr9c\"><Name>Variable Shear Modulus</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr9d\"><Name>Failure Model</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr14\"><Name>Viscoelastic</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr15\"><Name>Polynomial EOS</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr16\"><Name>Crushable Foam</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr17\"><Name>Compaction Loading Curve</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr18\"><Name>Compaction Unloading Curve</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr19\"><Name>Plastic Strain Failure</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr20\"><Name>Principal Stress Failure</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr21\"><Name>Principal Strain Failure</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr22\"><Name>Stochastic Failure</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr23\"><Name>Crack Softening Failure</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr24\"><Name>Johnson Cook Failure</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr25\"><Name>Grady Spall Failure</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr26\"><Name>RHT Concrete Failure</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr27\"><Name>MO Granular Failure</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr28\"><Name>P-alpha EOS</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr29\"><Name>Tensile Pressure Failure</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></PropertyDetails>" +
          "<PropertyDetails id=\"pr30\"><Name>Maximum Tensile Stress</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></PropertyDetails>" +
          "<PropertyDetails id=\"pr31\"><Name>Maximum Principal Stress Vs ln(Volumetric Strain)</Name>" +
          "<Units system=\"SI\" name=\"Stress\"><Unit><Name>Pa</Name></Unit></Units></PropertyDetails>" +
          "<!-- Compaction EOS -->" +
          "<PropertyDetails id=\"pr33\"><Name>Compaction Path</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr34\"><Name>Linear Unloading</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr35\"><Name>Non-Linear Unloading</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr36\"><Name>Solid Density</Name>" +
          "<Units system=\"SI\" name=\"Density\"><Unit><Name>kg</Name></Unit><Unit power=\"-3\"><Name>m</Name></Unit></Units>" +
          "</PropertyDetails>" +
          "<!-- Compaction EOS -->" +
          "<PropertyDetails id=\"pr37\"><Name>Strength Model</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr38\"><Name>Bulk Modulus</Name><Units><Unit><Name>Pa</Name></Unit></Units></PropertyDetails>" +
          "<PropertyDetails id=\"pr39\"><Name>Shear Modulus</Name><Units><Unit><Name>Pa</Name></Unit></Units></PropertyDetails>" +
          "</Metadata>" +
          "</MatML_Doc>" +
          "</Materials>" +
          "</EngineeringData>";

        /// <summary>
        /// Third and smallest document, with a single data source ds1 that every PropertyData entry
        /// names through its source attribute. Each entry has one float parameter, paTemp, and one
        /// string parameter, PropertyTag, so its ids use these names and not the paN pattern of the
        /// other two constants. PropertyTag sorts the entries into two groups: pr1 to pr7 share one
        /// tag, and pr8 to pr12 share the other. Only pr8 to pr11 set maxOccurances="20", so they
        /// can repeat while the rest carry only minOccurances="1". Fragments join with no
        /// separator, so any space between attributes must stay inside a fragment.
        /// </summary>
        internal const string SAMCEF_MATERIAL_PROPERTIES_120 = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
          "<EngineeringData version=\"12.0\" id=\"meta\"><Notes>This file is used to describe all " +
          "properties which are known to MELMEDEX, Inc.</Notes>" +
          "<Materials>" +
          "<MatML_Doc xmlns:xsi=\"http://www.w3.org/2000/10/XMLSchema-instance\" xmlns:melmedex=" +
          "\"http://www.melmedex.com/MatML\"  xsi:schemaLocation =\"http://www.melmedex.com/MatML matml31.xsd\">" +
          "<Material>" +
          "<BulkDetails>" +
          "<Name>MELMEDEX Engineering Data Property Definition</Name>" +
          "<!--The following PropertyData will create a property with the name from the Metadata (Chaboche Kinematic Hardening)" +
          "and create three variables.  These will all be dependent variables with the names coming from the Metadata." +
          "The flag is that the Data item is marked with \"-\" which indicates that the data is empty.  The data for pa10" +
          "indicates that this is a single valued variable (I.e. The user can only provide one value). The data for pa11 and" +
          "pa12 can have multiple values.-->" +
          "<PropertyData property=\"pr1\" source=\"ds1\" minOccurances=\"1\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Chaboche Kinematic Hardening</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr2\" source=\"ds1\" minOccurances=\"1\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Chaboche Kinematic Hardening</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr3\" source=\"ds1\" minOccurances=\"1\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Chaboche Kinematic Hardening</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr4\" source=\"ds1\" minOccurances=\"1\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Chaboche Kinematic Hardening</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr5\" source=\"ds1\" minOccurances=\"1\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Chaboche Kinematic Hardening</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr6\" source=\"ds1\" minOccurances=\"1\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Chaboche Kinematic Hardening</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr7\" source=\"ds1\" minOccurances=\"1\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Chaboche Kinematic Hardening</Data></ParameterValue>" +
          "</PropertyData>" +
          "<!-- PLAKIN -->" +
          "<PropertyData property=\"pr12\" source=\"ds1\" minOccurances=\"1\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Plakin Special Hardening Law</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr8\" source=\"ds1\" minOccurances=\"1\" maxOccurances=\"20\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Plakin Special Hardening Law</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr9\" source=\"ds1\" minOccurances=\"1\" maxOccurances=\"20\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Plakin Special Hardening Law</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr10\" source=\"ds1\" minOccurances=\"1\" maxOccurances=\"20\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Plakin Special Hardening Law</Data></ParameterValue>" +
          "</PropertyData>" +
          "<PropertyData property=\"pr11\" source=\"ds1\" minOccurances=\"1\" maxOccurances=\"20\"><Data format=\"string\">7.8886090522101180541172856528279e-31</Data>" +
          "<ParameterValue parameter=\"paTemp\" format=\"float\"><Data>7.8886090522101180541172856528279e-31</Data></ParameterValue>" +
          "<ParameterValue parameter=\"PropertyTag\" format=\"string\"><Data>Plakin Special Hardening Law</Data></ParameterValue>" +
          "</PropertyData>" +
          "</BulkDetails>" +
          "</Material>" +
          "<Metadata>" +
          "<DataSourceDetails id=\"ds1\" type=\"solver\"><Name>SAMCEF</Name><Notes>This property data is " +
          "specific to the SAMTECH s.a., SAMCEF solver</Notes></DataSourceDetails>" +
          "<ParameterDetails id=\"PropertyTag\"><Name>Material Property</Name><Unitless/></ParameterDetails>" +
          "<ParameterDetails id=\"paTemp\"><Name>Temperature</Name><Units><Unit><Name>C</Name></Unit></Units></ParameterDetails>" +
          "<PropertyDetails id=\"pr1\"><Name>Creep Parameter n</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr2\"><Name>Creep Parameter K</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr3\"><Name>Creep Parameter k</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr4\"><Name>Isotropic Hardening Coefficient b</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr5\"><Name>Isotropic Hardening Coefficient Q</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr6\"><Name>Kinematic Hardening Coefficient ca1</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr7\"><Name>Kinematic Hardening Coefficient c1</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr8\"><Name>Coefficient B</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr9\"><Name>Coefficient Q</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr10\"><Name>Coefficient C</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr11\"><Name>Coefficient D</Name><Unitless/></PropertyDetails>" +
          "<PropertyDetails id=\"pr12\"><Name>Little K</Name><Unitless/></PropertyDetails>" +
          "</Metadata>" +
          "</MatML_Doc>" +
          "</Materials>" +
          "</EngineeringData>";
    }
}
