/*
 * Works out which query command and argument dictionary can fetch a given data entity, and writes
 * both into the Query and QueryArguments output parameters. Execute switches on Entity.Type: the
 * load data and output types need only the owning Container, while file data, file data property
 * and column data entries are found by scanning candidate owners of the parent type in
 * Entity.Container and matching on Entity.Name. If no owner is found, the lookup throws
 * InvalidOperationException. Any other type yields a null query and an empty argument dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ExternalLoad.Core.Queries;
using CommandReference = Melmedex.Core.Commands.CommandReference;
using IQuery = Melmedex.Core.Commands.IQuery;
using ParameterAttribute = Melmedex.Core.Commands.ParameterAttribute;
using QueryAttribute = Melmedex.Core.Commands.QueryAttribute;

namespace Melmedex.ExternalLoad.Core.Queries {
    /// <summary>
    /// Return the specific query used to access the given mechanical entity.
    /// </summary>
    [Query("GetDataEntityQueryInfo", Namespace = "ExternalLoad")]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "GetDataEntityQueryInfo")]
    public class GetDataEntityQueryInfo : IQuery {

        #region Public Properties

        /// <summary>
        /// The owning container.
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        /// <summary>
        /// The entity of interest.
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.DataReference Entity;

        /// <summary>
        /// The query to use for accessing the container.
        /// </summary>
        [Parameter]
        public Output<CommandReference> Query;

        /// <summary>
        /// The query arguments to use for accessing the container.
        /// </summary>
        [Parameter]
        public Output<ArgumentDictionary> QueryArguments;

        #endregion

        /// <summary>
        /// This function will get the data entity query info.
        /// It is supposed to tell us the query to get a given data entity.
        /// </summary>
        /// <param name="context">The query context.</param>
        public void Execute(IQueryContext context) {
            // Creating the outputs when they are null lets the two Set calls at the end run in
            // every case.
            if (Query == null)
                Query = new Output<CommandReference>();
            if (QueryArguments == null)
                QueryArguments = new Output<ArgumentDictionary>();

            // query stays null when the switch matches no case, so an unknown entity type is
            // reported as a null query rather than as an error.
            CommandReference query = null;
            var queryArgs = new ArgumentDictionary();

            #region Initialize the Query and Query Arguments based on the entity type

            // Entity.Type is compared with exact, case-sensitive string matches.
            switch (Entity.Type) {

                case "ExternalLoadData":
                    GetExternalLoadData(ref query, queryArgs);
                    break;
                case "ExternalLoadFileData":
                    GetExternalLoadFileData(context, ref query, queryArgs);
                    break;
                case "ExternalLoadFileDataProperty":
                    GetExternalLoadFileDataProperty(context, ref query, queryArgs);
                    break;
                case "ExternalLoadColumnData":
                    GetExternalLoadColumnData(context, ref query, queryArgs);
                    break;
                case "ExternalDataOutput":
                    // Like ExternalLoadData, this type needs only the owning Container and no
                    // owner search.
                    query = new CommandReference(typeof(GetExternalLoadOutput));
                    queryArgs.Add("Container", Container);
                    break;
                default:
                    break;
            }
            #endregion
            // The outputs are set only after the helper has returned, so if an owner lookup
            // throws, neither output receives a value.
            Query.Set(query);
            QueryArguments.Set(queryArgs);
        }


        /// <summary>
        /// Get query and query arguments for ExternalLoadData
        /// </summary>
        private void GetExternalLoadData(ref CommandReference query, ArgumentDictionary args) {
            // This uses the Container field, whereas the other helpers search Entity.Container.
            query = new CommandReference(typeof(GetExternalLoadData));
            args.Add("Container", Container);
        }

        /// <summary>
        /// Get query and query arguments for ExternalLoadFileData
        /// </summary>
        /// <exception cref="Exception">Thrown when data reference is not valid.</exception>
        private void GetExternalLoadFileData(IQueryContext context, ref CommandReference query, ArgumentDictionary args) {
            query = new CommandReference(typeof(GetExternalLoadFileData));
            DataReference parent = null;
            // The first ExternalLoadData whose FilesData list holds an entry named Entity.Name is
            // taken as owner, so when the same name appears under two load data items, the one
            // enumerated first wins.
            var loadDatas = ProjectSchematicHelper.GetDataReferencesByType(context, Entity.Container, "ExternalLoadData");
            foreach (var loaddata in loadDatas) {
                var fileDatas = DataModelHelper.GetProperty<List<DataReference>>(context, loaddata, "FilesData");
                foreach (var filedata in fileDatas) {
                    if (filedata.Name == Entity.Name) {
                        parent = loaddata;
                        // This break leaves only the inner loop; the parent check below is what
                        // stops the outer scan.
                        break;
                    }
                }
                if (parent != null) {
                    break;
                }
            }
            if (parent == null) {
                throw new InvalidOperationException("Could not find the owner LoadData : " + Entity.Name);
            }
            // The owner and the entry name are passed together, so the target query can pick the
            // named file entry inside that load data.
            args.Add("LoadData", parent);
            args.Add("Name", Entity.Name);
        }

        /// <summary>
        /// Get query and query arguments for ExternalLoadFileDataProperty
        /// </summary>
        /// <exception cref="Exception">Thrown when data reference is not valid.</exception>
        private void GetExternalLoadFileDataProperty(IQueryContext context, ref CommandReference query, ArgumentDictionary args) {
            query = new CommandReference(typeof(GetExternalLoadFileDataProperty));
            DataReference parent = null;
            var fileDatas = ProjectSchematicHelper.GetDataReferencesByType(context, Entity.Container, "ExternalLoadFileData");
            foreach (var fileData in fileDatas) {
                // Every file data scanned must expose a FileDataProperty, so one file data without
                // it aborts the search even if a later one would match.
                var propertydata = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
                if (propertydata == null) {
                    throw new InvalidOperationException("Could not get FileDataProperty");
                }
                // Each file data holds a single property, so a name match identifies the owner
                // directly, and no Name argument is added below.
                if (propertydata.Name != Entity.Name) {
                    continue;
                }
                parent = fileData;
                break;
            }
            if (parent == null) {
                throw new InvalidOperationException("Could not find the owner FileData : " + Entity.Name);
            }
            // Only the owning FileData is passed, because that is enough to reach its one
            // property.
            args.Add("FileData", parent);
        }

        /// <summary>
        /// Get query and query arguments for ExternalLoadColumnData
        /// </summary>
        /// <exception cref="Exception">Thrown when data reference is not valid.</exception>
        private void GetExternalLoadColumnData(IQueryContext context, ref CommandReference query, ArgumentDictionary args) {
            query = new CommandReference(typeof(GetExternalLoadColumnData));
            DataReference parent = null;
            // This is the same two-level scan as for file data, run over property entries and
            // their ColumnsData lists.
            var fileDataProperties = ProjectSchematicHelper.GetDataReferencesByType(context, Entity.Container, "ExternalLoadFileDataProperty");
            foreach (var fileDataProperty in fileDataProperties) {
                var columnDatas = DataModelHelper.GetProperty<List<DataReference>>(context, fileDataProperty, "ColumnsData");
                foreach (var columndata in columnDatas) {
                    if (columndata.Name != Entity.Name) {
                        continue;
                    }
                    parent = fileDataProperty;
                    break;
                }
                // Stops the outer scan once the inner loop has found an owner, so the first
                // matching property is kept.
                if (parent != null) {
                    break;
                }
            }
            if (parent == null) {
                throw new InvalidOperationException("Could not find the owner FileDataProperty : " + Entity.Name);
            }
            // For example, a column named "Force" found under the second property entry yields
            // FileDataProperty set to that entry and Name set to "Force".
            args.Add("FileDataProperty", parent);
            args.Add("Name", Entity.Name);
        }

    }
}
