using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.DataProvider.Attributes;
using System.IO;
using System.Reflection;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// Implements all the required methods to support a <see cref="IDataProvider"/>.
    /// </summary>
    [DataProviderDefinition("MELMEDEX", "Disk")]
    [ActivateOnLoad("","")]
    public class DiskProvider : IDataProvider
    {
        #region Protected members
        /// <summary>
        /// The authentication flag.
        /// </summary>
        protected bool _isAuthenticated = false;

        /// <summary>
        /// Holds the required information for a User File category.
        /// </summary>
        protected CategoryOfData _samplesCategory;

        /// <summary>
        /// Holds the required information for a Local File category.
        /// </summary>
        protected CategoryOfData _localFilesCategory;

        /// <summary>
        /// Holds the required information for a MetaData category.
        /// </summary>
        protected CategoryOfData _metaDataCategory;

        /// <summary>
        /// Holds all the Samples files in a dictionary with a key of filename & value as KeyValuePair with filename (minus extension) and a full path to file.
        /// </summary>
        protected Dictionary<string, KeyValuePair<string, string>> _sampleFileDict = new Dictionary<string, KeyValuePair<string, string>>();

        /// <summary>
        /// Holds all the user files in a dictionary with a key of a full file Path & value as the display name.
        /// </summary>
        protected Dictionary<string, string> _localFileDict = new Dictionary<string, string>();

        /// <summary>
        /// Holds all the MetaData files in a dictionary with a key of filename & value as KeyValuePair with filename (minus extension) and a full path to file.
        /// </summary>
        protected Dictionary<string, KeyValuePair<string, string>> _metaDataFileDict = new Dictionary<string, KeyValuePair<string, string>>();

        /// <summary>
        /// Holds all the updated files for different dataitems in a dictionary with a key of a uniqueid & value as the date last changed.
        /// </summary>
        protected Dictionary<string, DateTime> _fileChangedDict = new Dictionary<string, DateTime>();

        /// <summary>
        /// The directory where the Samples will be stored
        /// </summary>
        protected string _samplesDirectory = null;

        /// <summary>
        /// The directory where the metadata will be stored
        /// </summary>
        protected string _metaDataDirectory = null;

        /// <summary>
        /// Gets a collection of all the metadata files.
        /// </summary>
        internal List<string> MetaDataFilePathColl
        {
            get
            {
                // Each entry's value is a (name without extension, full path) pair; only the full
                // path is collected here, in key order.
                List<string> metaDataFilePathColl = new List<string>();

                foreach (string metaDataKey in _metaDataFileDict.Keys)
                {
                    metaDataFilePathColl.Add(_metaDataFileDict[metaDataKey].Value);
                }

                return metaDataFilePathColl;
            }
        }

        /// <summary>
        /// Gets a collection of all the metadata uniqueids.
        /// </summary>
        internal List<string> MetaDataUniqueIDColl
        {
            get
            {
                // The keys of the metadata dictionary are bare file names, so these ids are names
                // such as "x_MaterialProperties.xml", not paths.
                List<string> metaDataUniqueIDColl = new List<string>();

                foreach (string metaDataKey in _metaDataFileDict.Keys)
                {
                    metaDataUniqueIDColl.Add(metaDataKey);
                }

                return metaDataUniqueIDColl;
            }
        }

        /// <summary>
        /// Gets the full file path for the given uniqueID.
        /// </summary>
        /// <param name="uniqueID">
        /// The uniqueID to query.
        /// </param>
        /// <returns>
        /// The full file path or the given uniqueID if not known.
        /// </returns>
        internal string GetFullFilePathForUniqueID(string uniqueID)
        {
            // Lookups depend on the directories and dictionaries filled by Authenticate, so calls
            // made before it are rejected.
            if (!IsAuthenticated)
            {
                throw new Exception("Disk Provider must be Authenticated.");
            }

            if (String.IsNullOrEmpty(uniqueID))
            {
                throw new DiskProviderException("Invalid file path.  Can not be null.");
            }

            // For an id that is in no dictionary, this searches the Samples and MetaData folders
            // by name and throws if the file is in neither or in both.
            return GetFilePath(uniqueID);
        }

        /// <summary>
        /// Determines the unique ID for the given file path.
        /// </summary>
        /// <param name="fullPath">The full path of the file.</param>
        /// <returns>
        /// The uniqueID.
        /// </returns>
        internal string GetUniqueIDForFile(string fullPath)
        {
            if (!IsAuthenticated)
            {
                throw new Exception("Disk Provider must be Authenticated.");
            }

            if (String.IsNullOrEmpty(fullPath))
            {
                throw new DiskProviderException("Invalid file path.  Can not be null.");
            }

            // Sample and metadata keys are bare file names, so these checks only match when the
            // caller passes a name already used as an id.
            if (_sampleFileDict.ContainsKey(fullPath))
            {
                return fullPath;
            }

            if (_localFileDict.ContainsKey(fullPath))
            {
                return fullPath;
            }

            if (_metaDataFileDict.ContainsKey(fullPath))
            {
                return fullPath;
            }

            // A path to a file that exists is made absolute here; a path to a missing file comes
            // back unchanged.
            string fullFilePath = CleanUpFilePathWithRelativePathing(fullPath);

            //if we are here file is not known

            //if its a samples file, return the filename
            //this code is here because it is assumed that down the road some mechanism will permit users to add files to the samples
            if (String.Compare(_samplesDirectory, Directory.GetParent(fullFilePath).FullName, true) == 0)
            {
                // Files in the Samples folder are identified by file name alone, which is why
                // sample and metadata names must not clash.
                string filename = Path.GetFileName(fullFilePath);

                if (!_sampleFileDict.ContainsKey(filename))
                {
                    // Adding the file here lets later lookups by this name succeed without another
                    // directory scan.
                    AddSampleFileToDict(fullFilePath);
                }

                return filename;
            }

            //if its a metadata file, return the filename
            if (String.Compare(_metaDataDirectory, Directory.GetParent(fullFilePath).FullName, true) == 0)
            {
                string filename = Path.GetFileName(fullFilePath);

                if (!_metaDataFileDict.ContainsKey(filename))
                {
                    AddMetaDataFileToDict(fullFilePath);
                }

                return filename;
            }

            //dont know what it is, so return its full path
            return fullFilePath;
        }

        /// <summary>
        /// Adds the a new user generated file to the User Dictionary.
        /// </summary>
        /// <param name="displayName">The name to display for this file.</param>
        /// <param name="fullPath">The full path of the file.</param>
        /// <returns>The uniqueID.</returns>
        internal string AddUserFile(string displayName, string fullPath)
        {
            if (String.IsNullOrEmpty(fullPath))
            {
                throw new DiskProviderException("Invalid file path.  Can not be null.");
            }

            // User file ids are the absolute path when the file exists; for example
            // "..\data\a.xml" becomes "C:\work\data\a.xml". A missing file keeps the text as
            // given.
            string tmpName = CleanUpFilePathWithRelativePathing(fullPath);
            

            //file already there, return
            if (_localFileDict.ContainsKey(tmpName))
            {
                return tmpName;
            }

            _localFileDict.Add(tmpName, displayName);

            return tmpName;
        }

        /// <summary>
        /// Removes a User file that was added using <see cref="AddUserFile(string, string)"/>
        /// </summary>
        /// <param name="uniqueID">The UniqueID as returned from <see cref="AddUserFile(string, string)"/> </param>
        internal void RemoveUserFile(string uniqueID)
        {
            if (String.IsNullOrEmpty(uniqueID))
            {
                throw new DiskProviderException("Invalid unique id.  Can not be null.");
            }

            // The id is cleaned the same way AddUserFile cleaned it, so a relative spelling of a
            // registered path still removes the entry.
            string uniqueIDCleaned = CleanUpFilePathWithRelativePathing(uniqueID);

            //handle user files
            if (_localFileDict.ContainsKey(uniqueIDCleaned))
            {
                _localFileDict.Remove(uniqueIDCleaned);
            }

            // The change-time entry is dropped as well, so a file added again later starts with a
            // fresh baseline.
            if (_fileChangedDict.ContainsKey(uniqueIDCleaned))
            {
                _fileChangedDict.Remove(uniqueIDCleaned);
            }
        }

        /// <summary>
        /// Determines if the file attributes for a given unique id are set to read only.
        /// </summary>
        /// <param name="uniqueID">The id of the file.</param>
        /// <returns>A boolean indicating if the file is read only.  If file does not exist false is returned.</returns>
        internal bool IsFileReadOnly(string uniqueID)
        {
            if (String.IsNullOrEmpty(uniqueID))
            {
                throw new DiskProviderException("Invalid unique id.  Can not be null.");
            }

            // This cleaning goes through GetUniqueIDForFile, so it needs an authenticated provider
            // and may add a Samples or MetaData file it had not seen before.
            string uniqueIDCleaned = CleanUpUniqueIDWithRelativePathing(uniqueID);

            //user file
            if (_sampleFileDict.ContainsKey(uniqueIDCleaned))
            {
                if(!File.Exists(_sampleFileDict[uniqueIDCleaned].Value))
                {
                    return false;
                }

                return new FileInfo(_sampleFileDict[uniqueIDCleaned].Value).IsReadOnly;
            }

            if (_localFileDict.ContainsKey(uniqueIDCleaned))
            {
                // User file ids are full paths, so the id itself is what gets tested on disk.
                if (!File.Exists(uniqueID))
                {
                    return false;
                }

                return new FileInfo(uniqueID).IsReadOnly;
            }

            //metadata file
            if (_metaDataFileDict.ContainsKey(uniqueIDCleaned))
            {
                if (!File.Exists(_metaDataFileDict[uniqueIDCleaned].Value))
                {
                    return false;
                }

                return new FileInfo(_metaDataFileDict[uniqueIDCleaned].Value).IsReadOnly;
            }

            return false;
        }

        /// <summary>
        /// Determines if the file attributes are set to read only.
        /// </summary>
        /// <param name="dataItem">The <see cref="IDataItem"/> to query for attributes.</param>
        /// <returns>A boolean indicating if the file is read only.  If file does not exist false is returned.</returns>
        internal bool IsFileReadOnly(IDataItem dataItem)
        {
            return IsFileReadOnly(dataItem.UniqueID);
        }
        #endregion

        #region IDataProvider Members

        /// <summary>
        /// Gets a boolean indicating if this <see cref="DiskProvider"/> is authenticated.
        /// </summary>
        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
        }

        /// <summary>
        /// Authenticate a specified user to allow for the resolution of specific DataProvider Showroom items.
        /// Please note Disk does not require user login so this will always return True.
        /// </summary>
        /// <param name="username">
        /// The username for the target provider.
        /// </param>
        /// <param name="password">
        /// The password for the target provider.
        /// </param>
        /// <param name="args">Other authentication parameters required for the provider in string array.</param>
        /// <returns>
        /// 	<c>True</c> if authentication is successful; otherwise, <c>false</c>.
        /// </returns>
        public bool Authenticate(string username, string password, string[] args)
        {
            // The directories must be resolved before either folder is scanned. MetaData is loaded
            // before Samples so that a sample whose name matches a metadata file can be rejected.
            CacheEDDirectories();
            LoadMetaDataDirectory();
            LoadSamplesDirectory();

            // The flag is set only after all three steps succeed; if one of them throws, the
            // provider stays unauthenticated.
            _isAuthenticated = true;

            return true;
        }

        /// <summary>
        /// Determines whether a particular unique ID for a data item exists in data storage.
        /// </summary>
        /// <param name="uniqueID">
        /// The unique ID of the data item.
        /// </param>
        /// <returns>
        /// <c>True</c> if the data item exists, otherwise <c>False</c>.
        /// </returns>
        public bool DataItemExists(string uniqueID)
        {
            CheckIsInitialized();

            // Cleaning can register a sample or metadata file it finds on disk as a side effect.
            string uniqueIDCleaned = CleanUpUniqueIDWithRelativePathing(uniqueID);

            //user file; handle this first cause its fastest
            if (_sampleFileDict.ContainsKey(uniqueIDCleaned))
            {
                return File.Exists(_sampleFileDict[uniqueIDCleaned].Value);
            }

            if (_localFileDict.ContainsKey(uniqueIDCleaned))
            {
                return File.Exists(uniqueIDCleaned);
            }

            if (_metaDataFileDict.ContainsKey(uniqueIDCleaned))
            {
                return File.Exists(_metaDataFileDict[uniqueIDCleaned].Value);
            }

            return false;
        }

        /// <summary>
        /// Initializes the ID tree for this provider which is the top-level category.
        /// </summary>
        /// <param name="rootCategory"><see cref="ICategory"/></param>
        /// <returns>
        /// Returns <c>true</c> if the root category information was successfully retrieved; otherwise, <c>false</c>.
        /// </returns>
        public bool GetRootCategory(out ICategory rootCategory)
        {
            CheckIsInitialized();

            List<string> subCategoryIDList = new List<string>();

            // These ids must match the cases handled in GetCategory.
            subCategoryIDList.Add("Samples");
            subCategoryIDList.Add("UserFiles");
            subCategoryIDList.Add("MetaData");

            //while not ideal, this is just the name the user sees, so it matters little
            rootCategory = new CategoryOfCategories(null, "Local", "Local", subCategoryIDList);

            return true;
        }

        /// <summary>
        /// Place the sub-category at the specified relative ID (determined by the specified category) in the specified <see cref="ICategory"/> object.
        /// </summary>
        /// <param name="parentCategory">
        /// The calling parent category.
        /// </param>
        /// <param name="relativeID">
        /// The relative ID.
        /// </param>
        /// <param name="subCategory">
        /// The subcategory found at the specified relative ID within the specified category.
        /// </param>
        /// <returns>
        /// Returns <c>true</c> if the subcategory information was successfully retrieved; otherwise, <c>false</c>.
        /// </returns>
        public bool GetCategory(ICategory parentCategory, string relativeID, out ICategory subCategory)
        {
            CheckIsInitialized();

            //init the parm
            subCategory = null;

            //if no parent, we have got a prob
            if (parentCategory == null)
            {
                return false;
            }

            List<string> dataItemList;

            switch (relativeID)
            {
                case "Samples":
                    dataItemList = new List<string>();

                    // Samples and MetaData items are listed by file name without extension, while
                    // UserFiles items are listed by display name. GetDataItem looks them up again
                    // by the same values.
                    foreach (KeyValuePair<string, string> filepaths in _sampleFileDict.Values)
                    {
                        dataItemList.Add(filepaths.Key);
                    }

                    subCategory = new CategoryOfData(parentCategory as CategoryOfCategories, "Samples", "Samples", dataItemList);
                    break;

                case "UserFiles":
                    dataItemList = new List<string>();

                    foreach (string filepath in _localFileDict.Values)
                    {
                        dataItemList.Add(filepath);
                    }

                    subCategory = new CategoryOfData(parentCategory as CategoryOfCategories, "UserFiles", "UserFiles", dataItemList);
                    break;

                case "MetaData":
                    dataItemList = new List<string>();

                    foreach (KeyValuePair<string, string> filepaths in _metaDataFileDict.Values)
                    {
                        dataItemList.Add(filepaths.Key);
                    }
                    subCategory = new CategoryOfData(parentCategory as CategoryOfCategories, "MetaData", "MetaData", dataItemList);
                    break;

                default: 
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Place the data item at the specified relative ID (determined by the specified category) in the specified <see cref="IDataItem"/> object.
        /// </summary>
        /// <param name="parentCategory">
        /// The calling parent category.
        /// </param>
        /// <param name="relativeID">
        /// The relative ID.
        /// </param>
        /// <param name="dataItem">
        /// The data item found at the specified relative ID within the specified category.
        /// </param>
        /// <returns>
        /// Returns <c>true</c> if the data item information was successfully retrieved; otherwise, <c>false</c>.
        /// </returns>
        public bool GetDataItem(ICategory parentCategory, string relativeID, out IDataItem dataItem)
        {
            CheckIsInitialized();

            //initialize parm
            dataItem = null;

            string uniqueID = String.Empty;

            // The category is chosen by display name, ignoring case. The first entry whose name
            // matches the relative id, also ignoring case, is the one used.
            if (String.Compare(parentCategory.DisplayName, "Samples", true) == 0)
            {
                foreach (string uniqueIDKey in _sampleFileDict.Keys)
                {
                    if (String.Compare(_sampleFileDict[uniqueIDKey].Key, relativeID, true) == 0)
                    {
                        uniqueID = uniqueIDKey;
                        break;
                    }
                }
            }

            if (String.Compare(parentCategory.DisplayName, "UserFiles", true) == 0)
            {
                foreach (string uniqueIDKey in _localFileDict.Keys)
                {
                    if (String.Compare(_localFileDict[uniqueIDKey], relativeID, true) == 0)
                    {
                        uniqueID = uniqueIDKey;
                        break;
                    }
                }
            }

            if (String.Compare(parentCategory.DisplayName, "MetaData", true) == 0)
            {
                foreach (string uniqueIDKey in _metaDataFileDict.Keys)
                {
                    if (String.Compare(_metaDataFileDict[uniqueIDKey].Key, relativeID, true) == 0)
                    {
                        uniqueID = uniqueIDKey;
                        break;
                    }
                }
            }

            // If no entry matched, uniqueID is still empty and the method returns false.
            if (String.IsNullOrEmpty(uniqueID))
            {
                return false;
            }

            return GetDataItem(uniqueID, out dataItem);
        }

        /// <summary>
        /// Gets the data item for the given UniqueID.
        /// </summary>
        /// <param name="unqiueID">The id of the data object.</param>
        /// <param name="dataItem"><see cref="IDataItem"/></param>
        /// <returns>
        ///  Returns <c>True</c> if the data item information was successfully retrieved; otherwise, <c>False</c>.
        /// </returns>
        public bool GetDataItem(string unqiueID, out IDataItem dataItem)
        {
            CheckIsInitialized();

            //initialize parm
            dataItem = null;

            //if no id, we have got a prob
            if (string.IsNullOrEmpty(unqiueID))
            {
                return false;
            }

            // Cleaning with an id that is unknown and not found on disk throws rather than
            // returning false.
            string unqiueIDCleaned = CleanUpUniqueIDWithRelativePathing(unqiueID);

            //handle user files
            if (_sampleFileDict.ContainsKey(unqiueIDCleaned))
            {
                dataItem = new DataItem(_samplesCategory, Path.GetFileNameWithoutExtension(unqiueIDCleaned), _sampleFileDict[unqiueIDCleaned].Key, unqiueIDCleaned, "Todo : Fill in!");
            }
            else if (_localFileDict.ContainsKey(unqiueIDCleaned))
            {
                dataItem = new DataItem(_localFilesCategory, Path.GetFileNameWithoutExtension(unqiueIDCleaned), Path.GetFileName(unqiueIDCleaned), unqiueIDCleaned, "Todo : Fill in!");
            }
            else if (_metaDataFileDict.ContainsKey(unqiueIDCleaned))
            {
                dataItem = new DataItem(_metaDataCategory, Path.GetFileNameWithoutExtension(unqiueIDCleaned), _metaDataFileDict[unqiueIDCleaned].Key, unqiueIDCleaned, "Todo : Fill in!");
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Place the value of the data item (not the object) at the specified relative ID (determined by
        /// the specified category) in the specified string object.
        /// </summary>
        /// <param name="dataItem">
        /// The data item for which to place the value into the dataItemValue string.
        /// </param>
        /// <param name="dataItemValue">
        /// The value of the data item associated with the specified relative ID.
        /// </param>
        /// <param name="lastUpdateToken">
        /// A <see cref="object"/> that could be used, with a call to the <see cref="IDataProvider.CompareUpdateTokens"/> method, 
        /// to determine whether or not a data item has been changed or modified since the last call could check the state of the item.
        /// </param>
        /// <returns>
        /// Returns <c>true</c> if the data item value was successfully retrieved; otherwise, <c>false</c>.
        /// </returns>
        public bool GetDataItemValue(IDataItem dataItem, out string dataItemValue, out object lastUpdateToken)
        {
            return GetDataItemValue(dataItem.UniqueID, out dataItemValue, out lastUpdateToken);
        }

        /// <summary>
        /// Gets the data item value for the given UniqueID.
        /// </summary>
        /// <param name="uniqueID">The id of the data object.</param>
        /// <param name="dataItemValue">The value of the data item associated with the specified unique ID.</param>
        /// <param name="lastUpdateToken">A <see cref="object"/> that could be used, with a call to the <see cref="IDataProvider.CompareUpdateTokens"/> method, 
        /// to determine whether or not a data item has been changed or modified since the last call could check the state of the item.</param>
        /// <returns>Returns <c>true</c> if the data item value was successfully retrieved; otherwise, <c>false</c>.</returns>
        public bool GetDataItemValue(string uniqueID, out string dataItemValue, out object lastUpdateToken)
        {
            CheckIsInitialized();

            //initialize output parms
            lastUpdateToken = null;
            dataItemValue = null;

            // The id must already be a key in one of the dictionaries; unlike other lookups, it is
            // not cleaned here.
            if (!_sampleFileDict.ContainsKey(uniqueID) && !_localFileDict.ContainsKey(uniqueID) && !_metaDataFileDict.ContainsKey(uniqueID))
            {
                return false;
            }

            try
            {
                string fullPath = GetFilePath(uniqueID);

                // GetLastChanged throws if the file has gone missing; the catch below turns that
                // into a false result.
                lastUpdateToken = GetLastChanged(fullPath);

                if(lastUpdateToken == null)
                {
                    return false;
                }

                //add to or update the updatequeue dict
                if (!_fileChangedDict.ContainsKey(fullPath))
                {
                    _fileChangedDict.Add(fullPath, (DateTime)lastUpdateToken);
                }
                else
                {
                    _fileChangedDict[fullPath] = (DateTime)lastUpdateToken;
                }

                //for HDF5; only send the new file name through; cause no direct support for vb/vbjs/csharp/vbscript code to read it
                //HDF5 will take the filepath & import the file into EngineeringData & the results from this call are ignored
                if (Path.GetExtension(fullPath) == ".h5")
                {
                    dataItemValue = fullPath;
                }
                else
                {
                    //get the value from the file system
                    using (StreamReader sr = new StreamReader(fullPath))
                    {
                        dataItemValue = sr.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Retrieves a specified <see cref="ICategoryItem"/> instance with the given relative ID in 
        /// the specified parent <see cref="ICategory"/> instance.
        /// </summary>
        /// <param name="parentCategory">
        /// The <see cref="ICategory"/> instance that is the parent category of the desired <see cref="ICategoryItem"/> to retrieve.
        /// </param>
        /// <param name="relativeID">
        /// The relative ID, within the specified parent category, of the <see cref="ICategoryItem"/> to retrieve.
        /// </param>
        /// <param name="categoryItem">
        /// The <see cref="ICategoryItem"/> instance with the specified relative ID within 
        /// the specified parent <see cref="ICategory"/> .
        /// </param>
        /// <returns>
        /// Returns <c>true</c> if the category item was successfully retrieved; otherwise, <c>false</c>.
        /// </returns>
        public bool GetCategoryItem(ICategory parentCategory, string relativeID, out ICategoryItem categoryItem)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns all sub-categories of the specified <see cref="ICategory"/> instance.
        /// </summary>
        /// <param name="parentCategory">
        /// The parent <see cref="ICategory"/> instance whose sub-categories are to be retrieved.
        /// </param>
        /// <param name="subCategoryColl">
        /// A list of <see cref="ICategory"/> instances that comprise all the sub-categories of 
        /// the specified parent category.
        /// </param>
        /// <returns>
        /// Returns <c>true</c> if the specified parent category has sub-categories; otherwise, <c>false</c>.
        /// <para>
        /// Note that if the parent category does not have sub-categories, the 
        /// specified list of sub-categories is empty.  The calling method should check to make sure 
        /// the sub-category list contains more than zero elements.
        /// </para>
        /// </returns>
        public bool GetAllSubCategoryColl(ICategory parentCategory, out List<ICategory> subCategoryColl)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns all sub-category items of the specified <see cref="ICategory"/> instance.
        /// </summary>
        /// <param name="parentCategory">
        /// The parent <see cref="ICategory"/> instance whose sub-category items are to be retrieved.
        /// </param>
        /// <param name="subCategoryItemColl">
        /// A list of <see cref="ICategoryItem"/> instances that comprise all the sub-category 
        /// items of the specified parent category.
        /// </param>
        /// <returns>
        /// Returns <c>true</c> if the specified parent category has sub-category items; otherwise, <c>false</c>.
        /// <para>
        /// Note that if the parent category does not have sub-category items, the 
        /// specified list of sub-category items is empty.  The calling method should check to make sure 
        /// the sub-category item list contains more than zero elements.
        /// </para>
        /// </returns>
        public bool GetAllSubCategoryItemColl(ICategory parentCategory, out List<ICategoryItem> subCategoryItemColl)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Retrieves all of the data item objects (only) contained within the specified <see cref="ICategoryGeneric{T}"/> instance. 
        /// </summary>        
        /// <param name="parentCategory">The parent <see cref="ICategoryGeneric{T}"/> instance to extract data items from.</param>
        /// <param name="dataItemColl">A <see cref="IList{T}"/>(IDataItem Tyep) instance containing all of the data item objects 
        /// contained within the specified parent category.</param>
        /// <returns>
        /// Returns <c>true</c> if there are data items within the specified category; otherwise, <c>false</c>.
        /// </returns>
        public bool GetAllDataItems(ICategoryGeneric<IDataItem> parentCategory, out List<IDataItem> dataItemColl)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Retrieves an <see cref="object"/> instance that will be used, in conjunction with a call to the <see cref="IDataProvider.CompareUpdateTokens"/>
        /// method, to determine whether or not a data item has been changed or modified since the last call could check the state of the item.
        /// <para>
        /// NOTE that over the lifetime of a Showroom runtime instance, if the target data in the data store is <em>created</em>, <em>changed</em>, 
        /// or <em>deleted</em>, Showroom will call this and the <see cref="IDataProvider.CompareUpdateTokens"/> method to verify the target data change-set.
        /// </para>
        /// </summary>
        /// <param name="dataItem"><see cref="IDataItem"/>The data item for which to retrieve the update token.</param>
        /// <param name="lastUpdateToken"><see cref="object"/>A token (value) to be used in a call of the 
        /// <see cref="IDataProvider.CompareUpdateTokens"/> method to determine whether the target data for the specified item instance has changed -- 
        /// the token contains information about the most recent data update of the item.</param>
        /// <returns>
        /// Returns <c>true</c> if the update token was successfully retrieved; otherwise, <c>false</c>.
        /// </returns>
        public bool GetLastUpdateToken(IDataItem dataItem, out object lastUpdateToken)
        {
            CheckIsInitialized();

            lastUpdateToken = null;

            string uniqueID = GetFilePath(dataItem);
            lastUpdateToken = GetLastChanged(uniqueID);

            if(lastUpdateToken == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether two <see cref="object"/> instances (most likely passed as parameters from 
        /// a call of the <see cref="IDataProvider.GetLastUpdateToken"/> method) are the same.
        /// </summary>
        /// <param name="token1"><see cref="object"/>The first of the two tokens to compare.</param>
        /// <param name="token2"><see cref="object"/>The second of the two tokens to compare.</param>
        /// <param name="areSame"><c>true</c> if the two specified <see cref="object"/> tokens are the same, otherwise <c>false</c>.</param>
        /// <returns>
        /// Returns <c>true</c> if the token comparison is succeessful; otherwise, <c>false</c>.
        /// </returns>
        public bool CompareUpdateTokens(object token1, object token2, out bool areSame)
        {
            // A null token here means there is no time to compare. Two nulls count as the same and
            // a single null as different; in every case the comparison itself succeeds.
            if(token1 == null && token2 == null)
            {
                areSame = true;
                return true;
            }

            if(token1 == null || token2 == null)
            {
                areSame = false;
                return true;
            }

            // Any token that is not null must be a boxed DateTime, as GetLastChanged produces.
            DateTime d1 = (DateTime)token1;
            DateTime d2 = (DateTime)token2;

            areSame = (d1 == d2);
            return true;
        }

        /// <summary>
        /// Retrieves all of the <see cref="UpdateQueueDefinition"/> instances that have been defined for this <see cref="IDataProvider"/> instance,
        /// to help Melmedex Showroom determine how often it will check target data for changes.
        /// </summary>
        /// <param name="updateQueueColl"><see cref="UpdateQueueDefinition"/> A list of update (queue) definitions for this provider.</param>
        /// <returns>
        /// Returns <c>true</c> if the definition of this queue is found;  otherwise, <c>false</c>.
        /// </returns>
        public bool RetrieveUpdateQueueColl(out List<UpdateQueueDefinition> updateQueueColl)
        {
            CheckIsInitialized();

            updateQueueColl = new List<UpdateQueueDefinition>();

            // The queue names must match the cases in GetUpdateQueue.
            updateQueueColl.Add(new UpdateQueueDefinition("Samples", UpdateQueueFrequency.Low));
            updateQueueColl.Add(new UpdateQueueDefinition("LocalFiles", UpdateQueueFrequency.High));
            updateQueueColl.Add(new UpdateQueueDefinition("MetaData", UpdateQueueFrequency.Low));

            return true;
        }

        /// <summary>
        /// Returns a unique ID collection for a particular update queue, to check if any data previously mapped by Showroom have changed. 
        /// </summary>        
        /// <param name="updateQueue"><see cref="UpdateQueueDefinition"/> The update queue for which to retrieve data for updates.</param>
        /// <param name="uniqueIDUpdateColl">IList of string (a collection of unique id's) that contains all the data items 
        /// that belong in the specified queue and have been <em>changed</em>.</param>
        /// <returns>
        /// Returns <c>true</c> if the queue contains mapped data items that have changed; otherwise, <c>false</c>.
        /// </returns>
        public bool GetUpdateQueue(UpdateQueueDefinition updateQueue, out List<string> uniqueIDUpdateColl)
        {
            CheckIsInitialized();

            uniqueIDUpdateColl = new List<string>();

            switch (updateQueue.Name)
            {
                case "Samples":
                    // Only files already read through GetDataItemValue have a baseline time; files
                    // never read are never reported as changed.
                    foreach (string uniqueID in _sampleFileDict.Keys)
                    {
                        string fullPath = _sampleFileDict[uniqueID].Value;
                        // This throws if a listed file has been deleted since it was added.
                        DateTime currentDate = GetLastChanged(fullPath);

                        if (_fileChangedDict.ContainsKey(fullPath))
                        {
                            bool sameDates = false;
                            CompareUpdateTokens(currentDate, _fileChangedDict[fullPath], out sameDates);

                            if (!sameDates)
                            {
                                uniqueIDUpdateColl.Add(uniqueID);
                            }
                        }
                    }
                    break;

                case "LocalFiles":
                    foreach (string uniqueID in _localFileDict.Keys)
                    {
                        string fullPath = uniqueID;
                        DateTime currentDate = GetLastChanged(fullPath);

                        if (_fileChangedDict.ContainsKey(uniqueID))
                        {
                            bool sameDates = false;
                            CompareUpdateTokens(currentDate, _fileChangedDict[fullPath], out sameDates);

                            if (!sameDates)
                            {
                                uniqueIDUpdateColl.Add(uniqueID);
                            }
                        }
                    }
                    break;

                case "MetaData":
                    foreach (string uniqueID in _metaDataFileDict.Keys)
                    {
                        string fullPath = _metaDataFileDict[uniqueID].Value;
                        DateTime currentDate = GetLastChanged(fullPath);

                        if (_fileChangedDict.ContainsKey(fullPath))
                        {
                            bool sameDates = false;
                            CompareUpdateTokens(currentDate, _fileChangedDict[fullPath], out sameDates);

                            if (!sameDates)
                            {
                                uniqueIDUpdateColl.Add(uniqueID);
                            }
                        }
                    }
                    break;

                default:
                    return false;
            }

            return true;
        }

        public bool ImportToEngineeringData(out string uniqueID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region Private members

        /// <summary>
        /// Gets the last date/time the file was written or created.
        /// </summary>
        /// <param name="filePath">The full path to the file.</param>
        /// <returns>The date/time the file was last written.</returns>
        private DateTime GetLastChanged(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new DataProviderException("Expected file to exist : " + filePath);
            }

            FileInfo fi = new FileInfo(filePath);

            //this seems very odd; but while experiementing found out a file is CREATED / MODIFIED / MODIFIED / MODIFIED ... MODIFIED...  So cant just use either
            if(fi.CreationTime < fi.LastWriteTime)
            {
                return (fi.LastWriteTime);
            }
            return (fi.CreationTime);
        }

        /// <summary>
        /// Gets the file path of a file given the used id.
        /// </summary>
        /// <param name="uniqueID">The id of the data object.</param>
        /// <returns>
        /// The file path of the file if previously mapped by EDP; otherwise if this is a new filie, it will find the file & map it.
        /// </returns>
        private string GetFilePath(string uniqueID)
        {
            //have to handle samples,metadata as they are known & they can be on a
            //network share, thus leading to race conditions between this provider & the file boy implementation for the limit #

            //samples file, return the full path
            if (_sampleFileDict.ContainsKey(uniqueID))
            {
                return _sampleFileDict[uniqueID].Value;
            }

            //metadata file, return the full path
            if (_metaDataFileDict.ContainsKey(uniqueID))
            {
                return _metaDataFileDict[uniqueID].Value;
            }

            //user file, return the filename as that is the full path
            if (_localFileDict.ContainsKey(uniqueID))
            {
                return uniqueID;
            }

            //find the file on the filesystem
            //if the file is not found any other way
            //check the filesystem to see if there is a file with the same name
            FileInfo fiSample = CheckDirForFile(_samplesDirectory, uniqueID);
            FileInfo fiMetaData = CheckDirForFile(_metaDataDirectory, uniqueID);

            //if we found one, throw an exception
            if (fiSample != null && fiMetaData != null)
            {
                throw new DiskProviderException("File with uniqueID : " + uniqueID + " , Found in both Samples & MetaData Directories.  This is illegal");
            }

            //otherwise if no file is found, its an error; disk file was removed
            FileInfo fi = fiSample == null ? fiMetaData : fiSample;

            if (fi == null)
            {
                throw new DiskProviderException("Could not determine file path for uniqueID : " + uniqueID);
            }

            //add the file to the appropriate map
            if (fiSample != null)
            {
                AddSampleFileToDict(fi);
            }
            else
            {
                AddMetaDataFileToDict(fi);
            }

            //return the full path
            return fi.FullName;
        }

        /// <summary>
        /// Gets the file path of a file given the used id.
        /// </summary>
        /// <param name="dataItem">A <see cref="IDataItem"/> to query.</param>
        /// <returns>The file path of the file if previously mapped by EDP; otherwise it will find the file & map it.</returns>
        private string GetFilePath(IDataItem dataItem)
        {
            return GetFilePath(dataItem.UniqueID);
        }

        /// <summary>
        /// Remove relative pathing from a given file name.
        /// </summary>
        /// <param name="uniqueID">A unique key for the file.</param>
        /// <returns>The filename with relative paths removed.</returns>
        private string CleanUpUniqueIDWithRelativePathing(string uniqueID)
        {
            //if already known & has no rel.  pathing return it
            if (_sampleFileDict.ContainsKey(uniqueID))
            {
                return uniqueID;
            }

            if (_localFileDict.ContainsKey(uniqueID))
            {
                return uniqueID;
            }

            if (_metaDataFileDict.ContainsKey(uniqueID))
            {
                return uniqueID;
            }

            return GetUniqueIDForFile(CleanUpFilePathWithRelativePathing(uniqueID));
        }

        /// <summary>
        /// Remove relative pathing from a given file name.
        /// </summary>
        /// <param name="filePath">A unique key for the file.</param>
        /// <returns>The filename with relative paths removed.</returns>
        private string CleanUpFilePathWithRelativePathing(string filePath)
        {
            // Path.GetFullPath is only used for existing files, so an id that is not a path, or a
            // missing file, stays as given.
            if (!File.Exists(filePath))
            {
                return filePath;
            }

            try
            {
                return Path.GetFullPath(filePath);
            }
            catch (Exception)
            {
                return filePath;
            }
        }

        /// <summary>
        /// This will cache the data directory passed to us via the WB.
        /// </summary>
        private void CacheEDDirectories()
        {
            // Folders are found relative to this assembly's location, not to the current working
            // directory.
            string currentDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            //HANDLE SAMPLES DIR
            _samplesDirectory = currentDirectory + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + "Samples";

            try
            {
                // GetParent resolves the ".." segments: for an assembly in "C:\A\B\C\D", this
                // gives "C:\A\Samples".
                _samplesDirectory = Directory.GetParent(_samplesDirectory).FullName + Path.DirectorySeparatorChar + "Samples";
            }
            catch (Exception)
            {
                _samplesDirectory = null;
            }

            if (_samplesDirectory == null || !Directory.Exists(_samplesDirectory))
            {
                // This fallback climbs one level less: for an assembly in "C:\A\B\C\D", it gives
                // "C:\A\B\Samples".
                _samplesDirectory = currentDirectory + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + "Samples";
                _samplesDirectory = Directory.GetParent(_samplesDirectory).FullName + Path.DirectorySeparatorChar + "Samples";

                if (!Directory.Exists(_samplesDirectory))
                {
                    throw new DiskProviderException("Could not locate Samples directory.  Expected it to be at : " + _samplesDirectory);
                }
            }

            //HANDLE METADATA DIR
            _metaDataDirectory = currentDirectory + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + "Metadata";

            try
            {
                _metaDataDirectory = Directory.GetParent(_metaDataDirectory).FullName + Path.DirectorySeparatorChar + "Metadata";
            }
            catch (Exception)
            {
                _metaDataDirectory = null;
            }

            if (_metaDataDirectory == null || !Directory.Exists(_metaDataDirectory))
            {
                // Two spellings, "MetaData" and "Metadata", are tried at this level, one after the
                // other.
                _metaDataDirectory = currentDirectory + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + "MetaData";
                _metaDataDirectory = Directory.GetParent(_metaDataDirectory).FullName + Path.DirectorySeparatorChar + "MetaData";

                if (!Directory.Exists(_metaDataDirectory))
                {
                    //this should land it on its feet always; as this is the case when running in for instance WBUNITTEST / DEVELOPMENT SPACE
                    _metaDataDirectory = currentDirectory + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + "Metadata";
                    _metaDataDirectory = Directory.GetParent(_metaDataDirectory).FullName + Path.DirectorySeparatorChar + "Metadata";

                    if (!Directory.Exists(_metaDataDirectory))
                    {
                        throw new DiskProviderException("Could not locate MetaData directory.  Expected it to be at : " + _metaDataDirectory);
                    }
                }
            }
        }

        /// <summary>
        /// Loads all the MetaData files from the MetaData directory.
        /// </summary>
        private void LoadMetaDataDirectory()
        {
            if (string.IsNullOrEmpty(_metaDataDirectory))
            {
                throw new Exception("MetaData directory not found.");
            }

            DirectoryInfo di = new DirectoryInfo(_metaDataDirectory);

            //find all well formed metadata files
            FileInfo[] fInfos = di.GetFiles();

            foreach (FileInfo fInfo in fInfos)
            {
                // Only .xml files whose names contain "_MaterialProperties" are treated as
                // metadata; both checks are case-sensitive.
                if (fInfo.Name.EndsWith(".xml") && fInfo.Name.Contains("_MaterialProperties"))
                {
                    AddMetaDataFileToDict(fInfo);
                }
            }
        }

        /// <summary>
        /// Loads all the Samples files from the Samples directory.
        /// </summary>
        private void LoadSamplesDirectory()
        {
            if (string.IsNullOrEmpty(_samplesDirectory))
            {
                throw new Exception("Samples directory not found.");
            }

            DirectoryInfo di = new DirectoryInfo(_samplesDirectory);

            //find all .xml file names in the samples directory
            FileInfo[] fInfos = di.GetFiles();

            foreach (FileInfo fInfo in fInfos)
            {
                if (fInfo.Name.EndsWith(".xml"))
                {
                    // Samples and metadata share the same name-based id space, so a duplicate name
                    // is rejected here instead of being shadowed in lookups.
                    if (_metaDataFileDict.ContainsKey(fInfo.Name))
                    {
                        throw new DiskProviderException("Illegal Samples file name.  Samples file can not have the same name as MetaData files.  Illegal samples file is : " + fInfo.Name);
                    }

                    AddSampleFileToDict(fInfo);
                }
            }
        }

        /// <summary>
        /// Determines if this <see cref="DiskProvider"/> has been initialized (Authenticate method has been called) and will throw an exception
        /// if its not.
        /// </summary>
        private void CheckIsInitialized()
        {
            if (!_isAuthenticated)
            {
                throw new DataProviderException("DiskProvider has not been initialized");
            }
        }

        /// <summary>
        /// Checks if a directory contains a given file case insensitively.
        /// </summary>
        /// <param name="directory">The dir to check.</param>
        /// <param name="filename">The filename to check.</param>
        /// <returns>The actual file info if exists; otherwise null.</returns>
        private FileInfo CheckDirForFile(string directory, string filename)
        {
            DirectoryInfo di = new DirectoryInfo(directory);

            FileInfo[] fInfos = di.GetFiles();

            foreach (FileInfo tmp in fInfos)
            {
                if (String.Compare(filename, tmp.Name, true) == 0)
                {
                    return tmp;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds the sample file to the sample dictionary.
        /// </summary>
        /// <param name="fullFilePath">The full file path of the file.</param>
        private void AddSampleFileToDict(string fullFilePath)
        {
            // Dictionary.Add throws if the file name is already a key; callers check ContainsKey
            // first when that can happen.
            _sampleFileDict.Add(Path.GetFileName(fullFilePath), new KeyValuePair<string, string>(Path.GetFileNameWithoutExtension(fullFilePath), fullFilePath));
        }


        /// <summary>
        /// Adds the sample file to the sample dictionary.
        /// </summary>
        /// <param name="fInfo"></param>
        private void AddSampleFileToDict(FileInfo fInfo)
        {
            AddSampleFileToDict(fInfo.FullName);
        }

        /// <summary>
        /// Adds the metadata file to the metadata dictionary.
        /// </summary>
        /// <param name="fullFilePath">The full file path of the file.</param>
        private void AddMetaDataFileToDict(string fullFilePath)
        {
            _metaDataFileDict.Add(Path.GetFileName(fullFilePath), new KeyValuePair<string, string>(Path.GetFileNameWithoutExtension(fullFilePath), fullFilePath));
        }


        /// <summary>
        /// Adds the metadata file to the metadata dictionary.
        /// </summary>
        /// <param name="fInfo"></param>
        private void AddMetaDataFileToDict(FileInfo fInfo)
        {
            AddMetaDataFileToDict(fInfo.FullName);
        }
        #endregion
    }
}
