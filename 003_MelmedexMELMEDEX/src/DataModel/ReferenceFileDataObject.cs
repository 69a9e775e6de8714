using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;

namespace Melmedex.MELMEDEX.DataModel
{
    /// <summary>
    /// Data object for reference files. This data object only stores a copy of a 
    /// file without any semanctic meaning.
    /// </summary>
    [DataEntity(Type, Exposure = ExposureLevel.Public)]
    public class ReferenceFileDataObject : DataObject, IMelmedexReferenceFile, IMelmedexFile
    {
        /// <summary>
        /// The type name of this dataObject
        /// </summary>
        public const string Type = "MapdlReferenceFile";
        /// <summary>
        /// Stays null when the two-argument constructor is used, until FileName is set.
        /// </summary>
        private string fileName;

        /// <summary>
        /// The ReferenceFileDataObject constructor
        /// </summary>
        /// <param name="name">Name for the data object</param>
        /// <param name="owningContainer">The DataObjectContainer that contains this data object</param>
        public ReferenceFileDataObject( string name, DataObjectContainer owningContainer )
            : base( name, owningContainer )
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor, so base construction finishes before the file
        /// name is stored.
        /// </summary>
        public ReferenceFileDataObject( string name, DataObjectContainer owningContainer, string fileName )
            : this ( name, owningContainer )
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// The name of the reference file
        /// </summary>
        [Spec( Exposure = ExposureLevel.Disallowed )]
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// The display name is just FileName, so it is null when no file name was given.
        /// </summary>
        public string GetDisplayName( IQueryContext context )
        {
            return FileName;
        }
    }
}
