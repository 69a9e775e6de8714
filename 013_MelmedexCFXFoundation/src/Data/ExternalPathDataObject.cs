/*
 * Base for data objects that point at something outside the project by a path. It holds two
 * persisted settings, the archive option and the downstream-input flag, and declares an abstract
 * Path that each subclass computes. Disposal follows the standard pattern: the public Dispose
 * calls the virtual Dispose(true) and suppresses finalization, and subclasses override
 * Dispose(bool) for their cleanup. ExternalDirectoryDataObject is the plain variant that stores
 * its directory as a persisted string and returns it as its path.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.CFX.Foundation.Data
{
    internal abstract class ExternalPathDataObject : DataObject, IDisposable
    {
        private ExternalPathArchiveOption archiveOption;
        private bool requiredForDownstreamInput;
        public abstract string Path { get; }

        protected ExternalPathDataObject(string name, DataObjectContainer container,
            ExternalPathArchiveOption archiveOption, bool requiredForDownstreamInput)
            : base(name, container)
        {
            this.archiveOption = archiveOption;
            this.requiredForDownstreamInput = requiredForDownstreamInput;
        }

        /// <summary>
        /// Leaves archiveOption at the enum's default value and requiredForDownstreamInput false.
        /// </summary>
        protected ExternalPathDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        [Spec(Usage = SpecUsage.Internal, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
        public ExternalPathArchiveOption ArchiveOption
        {
            get
            {
                return this.archiveOption;
            }

            set
            {
                this.archiveOption = value;
            }
        }

        [Spec(Usage = SpecUsage.Internal, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
        public bool RequiredForDownstreamInput
        {
            get
            {
                return this.requiredForDownstreamInput;
            }

            set
            {
                this.requiredForDownstreamInput = value;
            }
        }

        /// <summary>
        /// Subclass cleanup belongs in the Dispose(bool) override, which this method calls with
        /// true.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty here, so overrides may call it freely after their own cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }

    [DataEntity("ExternalDirectoryDataObjectType", Exposure = ExposureLevel.Hidden)]
    internal sealed class ExternalDirectoryDataObject : ExternalPathDataObject
    {
        /// <summary>
        /// Stored as given; unlike the file variant there is no registration and no lock when it is
        /// read.
        /// </summary>
        private string directoryPath;

        public ExternalDirectoryDataObject(
            string name,
            DataObjectContainer container,
            string directoryPath,
            ExternalPathArchiveOption archiveOption,
            bool requiredForDownstreamInput)
            : base(name, container, archiveOption, requiredForDownstreamInput)
        {
            this.directoryPath = directoryPath;
        }

        /// <summary>
        /// Leaves directoryPath null, so Path returns null rather than the file variant's empty
        /// string until DirectoryPath is set.
        /// </summary>
        public ExternalDirectoryDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        [Spec(Usage = SpecUsage.Internal, IsPersistent = true, Exposure = ExposureLevel.Hidden)]
        public string DirectoryPath
        {
            get
            {
                return this.directoryPath;
            }

            set
            {
                this.directoryPath = value;
            }
        }

        public override string Path
        {
            get
            {
                return this.DirectoryPath;
            }
        }
    }
}
