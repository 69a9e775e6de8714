/*
 * Holds the settings and outputs of one MatML read: the XML source, the reader over it, the single
 * material or collection that loaded materials go into, and flags filled in as the document is
 * examined. The source string is either a file path or the XML text itself, chosen by isFileRead.
 * ResetReader makes the same choice when it opens a fresh reader, so a caller can read the source
 * again from the start. SharedLoadData keeps one instance and exposes it as Data to the load
 * objects built on it. Threading is off after construction, because the constructors refuse
 * allowMultipleThreads set to true.
 */
using System.Collections.Generic;
using System.IO;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using System;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public class MatMLSaxData
    {
        private readonly string _sourceFile;
        private bool _allowMultipleThreads;
        private CustomXmlTextReader _baseReader;
        private MatMLXmlTextReader _matMLReader;
        private bool _isFileRead;
        private IMaterial _masterMaterial;
        private IMaterialColl _materialCollTarget;
        private IMaterial _materialTarget;
        private object _targetAsObject;
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private string _version = string.Empty;
        private string _namedMaterial = string.Empty;
        private bool _isLegacy;
        private bool _isMetaFile;
        private bool _isRawMatMLFile;
        private Dictionary<string, string> _glossaryMap;

        /// <summary>
        /// Checks the threading flag before opening any reader, so a rejected call leaves no file
        /// open. With isFileRead false, the text is wrapped in a StringReader instead of being
        /// treated as a path.
        /// </summary>
        private MatMLSaxData(
            MatMLXmlTextReader matMLReader,
            string sourceFile,
            bool allowMultipleThreads,
            bool isFileRead,
            string namedMaterial,
            IMaterial masterMaterial)
        {
            _matMLReader = matMLReader;
            if (allowMultipleThreads)
            {
                throw new ArgumentException("Not able to use threading model, because it is not tested well enough.");
            }
            _allowMultipleThreads = allowMultipleThreads;
            _sourceFile = sourceFile;
            _namedMaterial = namedMaterial;

            _isFileRead = isFileRead;
            _masterMaterial = masterMaterial;
            if (isFileRead)
            {
                _baseReader = new CustomXmlTextReader(sourceFile);
            }
            else
            {
                _baseReader = new CustomXmlTextReader(new StringReader(sourceFile));
            }
        }

        /// <summary>
        /// Single-material target: IsMaterialRead becomes true when target is non-null, and
        /// AddCompletedMaterialToTarget then passes results to the target instead of adding them to
        /// a collection.
        /// </summary>
        internal MatMLSaxData(
            MatMLXmlTextReader matMLReader,
            string sourceFile, 
            bool allowMultipleThreads,
            bool isFileRead,
            string namedMaterial,
            IMaterial masterMaterial,
            IMaterial target) : this(matMLReader, sourceFile, allowMultipleThreads, isFileRead, namedMaterial, masterMaterial)
        {
            _materialTarget = target;
            _targetAsObject = target;
        }

        /// <summary>
        /// Collection target: completed materials are added to it through SharedLoadData under its
        /// lock. A null target leaves both IsMaterialRead and IsMaterialCollRead false.
        /// </summary>
        internal MatMLSaxData(
            MatMLXmlTextReader matMLReader,
            string sourceFile,
            bool allowMultipleThreads,
            bool isFileRead,
            string namedMaterial,
            IMaterial masterMaterial,
            IMaterialColl target) : this(matMLReader, sourceFile, allowMultipleThreads, isFileRead, namedMaterial, masterMaterial)
        {
            _materialCollTarget = target;
            _targetAsObject = target;
        }

        public bool HasMasterMaterial
        {
            get
            {
                return _masterMaterial != null;
            }
        }
        
        public IMaterial TargetMaterial
        {
            get
            {
                return _materialTarget;
            }
        }

        public IMaterialColl TargetMaterialColl
        {
            get
            {
                return _materialCollTarget;
            }
        }

        public object TargetAsObject
        {
            get { return _targetAsObject; }
        }

        public IMaterial MasterMaterial
        {
            get { return _masterMaterial; }
            set { _masterMaterial = value; }
        }

        public bool IsFileRead
        {
            get { return _isFileRead; }
        }

        public bool IsMaterialRead
        {
            get
            {
                return _materialTarget != null;
            }
        }

        public bool IsMaterialCollRead
        {
            get
            {
                return _materialCollTarget != null;
            }
        }

        /// <summary>
        /// Treats a null name and an empty one alike, so both mean there is no named material.
        /// </summary>
        public bool HasNamedMaterial
        {
            get
            {
                return !string.IsNullOrEmpty(_namedMaterial);
            }
        }

        public string NamedMaterial
        {
            get { return _namedMaterial; }
        }

        public bool SystemHasMultipleCores
        {
            get { return Environment.ProcessorCount > 1; }
        }

        public MatMLXmlTextReader MatMLReaderInstance
        {
            get { return _matMLReader; }
        }

        public CustomXmlTextReader BaseReader
        {
            get { return _baseReader; }
        }

        public string SourceFile
        {
            get { return _sourceFile; }
        }

        public bool AllowMultipleThreads
        {
            get { return _allowMultipleThreads; }
        }

        /// <summary>
        /// Always false while AllowMultipleThreads is false. That holds from construction on,
        /// because the constructors reject true and DisableThreading only clears the flag.
        /// Otherwise it also needs more than one processor.
        /// </summary>
        public bool UseMultipleThreads
        {
            get { return AllowMultipleThreads && SystemHasMultipleCores; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public bool IsLegacy
        {
            get { return _isLegacy; }
            set { _isLegacy = value; }
        }

        public bool IsMetaFile
        {
            get { return _isMetaFile; }
            set { _isMetaFile = value; }
        }

        public bool IsRawMatMLFile
        {
            get { return _isRawMatMLFile; }
            set { _isRawMatMLFile = value; }
        }

        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        public Dictionary<string, string> GlossaryMap
        {
            get { return _glossaryMap; }
            set { _glossaryMap = value; }
        }

        public void DisableThreading()
        {
            _allowMultipleThreads = false;
        }

        /// <summary>
        /// Opens a new reader from the stored source rather than rewinding, and replaces BaseReader
        /// with it; code holding the previous reader object keeps that one.
        /// </summary>
        public void ResetReader()
        {
            if (_isFileRead)
            {
                _baseReader = new CustomXmlTextReader(_sourceFile);
            }
            else
            {
                _baseReader = new CustomXmlTextReader(new StringReader(_sourceFile));
            }
        }

        /// <summary>
        /// Closes whichever reader BaseReader holds at the time of the call.
        /// </summary>
        public void Close()
        {
            BaseReader.Close();
        }
    }
}
