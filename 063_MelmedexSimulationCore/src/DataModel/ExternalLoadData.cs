/*
 * Holds one external load entry: a file path, a reference to a file data object and an integer id.
 * It can write itself into and restore itself from a flat key/value dictionary. Every key is given
 * a caller-supplied prefix, so many entries can share one dictionary.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Simulation.Core.DataModel {    
    public class ExternalLoadData : ICloneable {
        #region Constructors

        string _FilePath;
        DataReference _FileRef;
        int _Id;
        /// <summary>
        /// Drives the Save/Resume layout; only version 1 fields are written or read.
        /// </summary>
        int _Version = 1; //data structure version, start w/ 1

        /// <summary>
        /// Defaults are an empty path, no file reference and an id of -1.
        /// </summary>
        public ExternalLoadData() : this("",null,-1) {
        }
        public ExternalLoadData(string FilePath) : this(FilePath,null,-1) {
        }
        public ExternalLoadData(string FilePath, DataReference fileRef, int Id) {
            _FilePath = FilePath;
            _FileRef = fileRef;
            _Id = Id;
        }
        #endregion

        #region Properties

        public string FilePath { get { return _FilePath; } set { _FilePath = value; } }
        public DataReference FileRef { get { return _FileRef; } set { _FileRef = value; } }
        public int Id { get { return _Id; } set { _Id = value; } }

    #endregion

        #region Save/Resume

        /// <summary>
        /// With prefix "Load0", the keys are "Load0Version", "Load0FilePath", "Load0FileRef" and
        /// "Load0Id".
        /// </summary>
        public void Save(string strKeyPrefix, IDictionary<string, object> dataPairs, IProtectedContext context) {
            if (_Version == 1) {
                dataPairs.Add(strKeyPrefix + "Version", _Version);
                dataPairs.Add(strKeyPrefix + "FilePath", _FilePath);
                // The reference is stored as its persistent id string, because a live reference
                // cannot be saved directly.
                string FileRefId = context.Project.GetPersistentId(_FileRef).ToString();
                dataPairs.Add(strKeyPrefix + "FileRef", FileRefId);
                dataPairs.Add(strKeyPrefix + "Id", Id);
            }
        }  // save

        public void Resume(string strKeyPrefix, ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context) {
            // Version is read first, and the rest of the layout depends on it; any version other
            // than 1 leaves the other fields unchanged.
            _Version = (int)dataPairs[strKeyPrefix + "Version"];
            if (_Version == 1) {
                _FilePath = (string)dataPairs[strKeyPrefix + "FilePath"];
                string FileRefId = (string)dataPairs[strKeyPrefix + "FileRef"];
                _FileRef = context.Project.GetPersistedDataReference(new PersistentDataId(FileRefId));
                _Id = (int)dataPairs[strKeyPrefix + "Id"];
            }
        } // resume from file
        #endregion
        #region IClonable Members

        object ICloneable.Clone() {
            // The new object receives the same path, file reference value and id.
            ExternalLoadData newObj = new ExternalLoadData(_FilePath, _FileRef, _Id);
            return newObj;
        }
        #endregion

    }
    }
