// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The libraries the Engineering Data sources list: a record a data source (file), with the container
    /// its materials are read into while it is open.</summary>
    public class LibraryManager
    {
        private static readonly LibraryManager instance = new LibraryManager();

        private readonly List<LibraryRecord> records = new List<LibraryRecord>();

        public static LibraryManager Instance { get { return instance; } }

        /// <summary>Taken while the records are read or changed from more than one thread.</summary>
        public object ClassLock { get; } = new object();

        /// <summary>The libraries that are not CAD libraries, by display name.</summary>
        public IEnumerable<LibraryRecord> NormalLibrariesSorted
        {
            get
            {
                lock (ClassLock)
                    return records.Where(r => !r.IsCADLibrary).OrderBy(r => r.DisplayName, StringComparer.CurrentCultureIgnoreCase).ToList();
            }
        }

        /// <summary>The CAD libraries that came with the materials of that container.</summary>
        public IEnumerable<LibraryRecord> GetCADLibrariesByAssociatedContainer(DataContainerReference container)
        {
            lock (ClassLock)
                return records.Where(r => r.IsCADLibrary && Equals(r.AssociatedContainer, container)).ToList();
        }

        /// <summary>The record of a data source (compared without case, as file names are).</summary>
        public LibraryRecord GetRecord(string dataSource)
        {
            lock (ClassLock)
                return records.FirstOrDefault(r => string.Equals(r.DataSourceAsString, dataSource, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The record whose open container that is.</summary>
        public LibraryRecord GetRecord(DataContainerReference container)
        {
            lock (ClassLock)
                return records.FirstOrDefault(r => r.Container != null && Equals(r.Container.ContainerReference, container));
        }

        public LibraryRecord GetRecord(EDContainer container)
        {
            return container == null ? null : GetRecord(container.ContainerReference);
        }

        /// <summary>Adds a library (a data source that is not a CAD library) under a name, or gives the record it has.</summary>
        public LibraryRecord AddNormalLibrary(string dataSource, string displayName)
        {
            lock (ClassLock)
            {
                LibraryRecord record = GetRecord(dataSource);
                if (record != null) return record;
                record = new LibraryRecord
                {
                    DataSourceAsString = dataSource,
                    DisplayName = displayName,
                    Description = string.Empty,
                    IsUserRecord = true,
                    IsSourceReadOnly = IsReadOnlyFile(dataSource),
                    AllowSaveAs = true
                };
                records.Add(record);
                return record;
            }
        }

        public void Remove(IQueryContext context, LibraryRecord record)
        {
            lock (ClassLock)
                records.Remove(record);
        }

        public LibraryRecord ChangeRecordDisplayName(IQueryContext context, LibraryRecord record, string displayName)
        {
            lock (ClassLock)
            {
                record.DisplayName = displayName;
                if (record.Container != null) record.Container.DisplayName = displayName;
                return record;
            }
        }

        public LibraryRecord ChangeRecordDescription(IQueryContext context, LibraryRecord record, string description)
        {
            lock (ClassLock)
            {
                record.Description = description;
                return record;
            }
        }

        /// <summary>A container of the project was deleted: the records of libraries open in it are closed.</summary>
        public void EntityEvents(IEvent eventInfo)
        {
            if (!(eventInfo is StandardDataEvent)) return;
            lock (ClassLock)
            {
                foreach (LibraryRecord record in records)
                {
                    if (record.Container != null && record.Container.ContainerReference != null
                        && CurrentContext.AsQueryContext.Project.GetContainerObject(record.Container.ContainerReference, "EngineeringData") == null)
                        record.Container = null;
                }
            }
        }

        /// <summary>A file of the project changed: whether each library's file may be written is read again.</summary>
        public void FileManagementEvents(IEvent eventInfo)
        {
            lock (ClassLock)
            {
                foreach (LibraryRecord record in records)
                    record.IsSourceReadOnly = IsReadOnlyFile(record.DataSourceAsString);
            }
        }

        private static bool IsReadOnlyFile(string dataSource)
        {
            return !string.IsNullOrEmpty(dataSource) && File.Exists(dataSource)
                && (File.GetAttributes(dataSource) & FileAttributes.ReadOnly) != 0;
        }
    }
}
