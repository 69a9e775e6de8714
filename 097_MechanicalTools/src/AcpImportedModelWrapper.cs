/*
 * Adapts an external enhanced model object to IAcpImportedModel by loading an ACP HDF5 definition
 * file from the object's output files. The constructor picks the solid-model or composite file
 * name and takes the first output path that contains it. It imports that file through
 * Acphdf5.ImportAcpCompositeDefinitionFile and wraps every section of every section group in an
 * AcpSectionWrapper. When no matching file is found the model stays null, and the properties fall
 * back to empty strings and empty lists. Suppressed always reads the wrapped object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Common.Interop.MelvirenCoreObjects;
using Melmedex.Common.Interop.DSObjects;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.WBPropertyBrowsing;
using Melmedex.ACT.Interfaces.Common;
using System.Globalization;
using Melmedex.ACT.Common;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Core.Utilities;
using MechanicalTools.MechanicalTools;

namespace MechanicalTools
{
    public class AcpImportedModelWrapper : IAcpImportedModel
    {
        private readonly IDSExternalEnhancedModelAuto _internalObj;
        private readonly MechanicalExtensionAPI _main;
        private AcpModel _model;
        private List<IAcpCompositeSection> _sections = new List<IAcpCompositeSection>();
        
        /// <summary>
        /// Returns the paths reported by the wrapped object, or an empty list when the object does
        /// not implement IDSExternalEnhancedModel or reports no collection. The collection is read
        /// with indices 1 to Count, so a Count of 3 yields items 1, 2 and 3.
        /// </summary>
        private List<string> GetOutputFiles()
        {
            List<string> outputFiles = new List<string>();
            IMelvirenBSTRColl filesColl = null;
            var iDSExternalEnhancedModel = _internalObj as IDSExternalEnhancedModel;
   
            if (iDSExternalEnhancedModel != null)
                    iDSExternalEnhancedModel.getOutputFiles(ref filesColl);

            if (filesColl != null)
            {
                for (uint i = 1; i <= filesColl.Count; i++)
                {
                    outputFiles.Add(filesColl[i].ToString(CultureInfo.InvariantCulture));
                }
            }
            return outputFiles;
        }

        public AcpImportedModelWrapper(MechanicalExtensionAPI main, object internalObj, bool issolid = false)
        {
            _main = main;
            _internalObj = internalObj as IDSExternalEnhancedModelAuto;
            string acpFileName = issolid ? "ACPSolidModel_SolidModel.1.h5" : "ACPCompositeDefinitions.h5";
            // This is a substring match, so any reported path that contains the name, in any
            // folder, qualifies, and the first one in reported order wins.
            var fileName = GetOutputFiles().FirstOrDefault(o => o.Contains(acpFileName));
            if(fileName != null)
                _model = Acphdf5.ImportAcpCompositeDefinitionFile(fileName);
            if (_model != null)
            {
                var sections = _model.Sections;
                // Section groups are flattened in group order: groups of 2 and 3 sections give
                // five wrappers.
                foreach (List<AcpSection> sectionGroup in sections)
                {
                    foreach (AcpSection s in sectionGroup)
                    {
                        AcpSectionWrapper wp = new AcpSectionWrapper(s);
                        _sections.Add(wp);
                    }
                }
            }
                
        }

        public string AngleUnit
        {
            get { return _model != null ? _model.AngleUnit : string.Empty; }
        }

        public List<AcpCoordinateSystem> CoordinateSystems
        {
            get { return _model != null ? _model.CoordinateSystems : new List<AcpCoordinateSystem>(); }
        }

        public string LengthUnit
        {
            get { return _model != null ? _model.LengthUnit : string.Empty; }
        }

        public List<string> Materials
        {
            get
            {
                // A fresh copy is built on each call, so callers can change it without touching
                // the imported model.
                List<string> ret = new List<string>();
                if (_model != null)
                    ret.AddRange(_model.Materials);
                return ret;
            }
        }

        public List<IAcpCompositeSection> Sections
        {
            get { return _sections; }
        }

        public ShellSectionTypeEnum SectionType
        {
            get { return ShellSectionTypeEnum.Composite; }
        }

        public bool Suppressed
        {
            get { return _internalObj.Suppressed; }
        }
    }
}
