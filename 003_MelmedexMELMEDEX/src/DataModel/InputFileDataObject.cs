/*
 * Invisible data entity of type "MapdlInputFile". It stores an input file's name and a list of
 * parameter data references, and it uses the file name as its display name for the
 * IMelmedexInputFile interface.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.MELMEDEX.DataModel;
using System;
using System.Collections.Generic;

namespace Melmedex.MELMEDEX.DataModel
{
    [DataEntity(Type, Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Invisible)]
    public class InputFileDataObject : Melmedex.Core.DataModel.DataObjects.DataObject, IMelmedexInputFile
    {
        public const string Type = "MapdlInputFile";

        public InputFileDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
            // Both constructors create an empty list, so Parameters is not null after
            // construction. The public setter can still replace the list with null.
            parameters = new List<DataReference>();
        }

        /// <summary>
        /// The chained call runs the two-argument constructor first, so the parameter list exists
        /// before the file name is stored.
        /// </summary>
        public InputFileDataObject(string name, DataObjectContainer owningContainer, string fileName) : this(name, owningContainer)
        {
            this.fileName = fileName;
        }


        private List<DataReference> parameters;
        [SpecAttribute(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.TearOff, Label = "Parameters")]
        public List<DataReference> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        private string fileName;
        [SpecAttribute(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.TearOff)]
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        #region IMelmedexInputFile Members

        public string GetDisplayName(Melmedex.Core.Commands.IQueryContext context)
        {
            // The query context is not used. The result is null for an object built with the
            // two-argument constructor until FileName is set.
            return FileName;
        }


        #endregion
    }
}
