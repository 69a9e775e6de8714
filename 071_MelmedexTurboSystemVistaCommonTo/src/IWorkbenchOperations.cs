/*
 * Declares the operations these tools use on a host workbench project: creating, deleting and
 * filling design points, reading and setting parameters and their units, reading results, moving
 * operating points to and from a parameter manager, and updating blade designs in data containers.
 * It holds only signatures, so all behaviour comes from the implementing class. Every member that
 * creates, deletes, sets, writes, updates or refreshes takes an IFullContext, while IQueryContext
 * appears on only four lookups.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    public interface IWorkbenchOperations
    {
        DataReference GetDataReference();
        /// <summary>
        /// Both blade design methods take the same context and container reference pair, and the
        /// interface fixes no order between them.
        /// </summary>
        void UpdateBladeDesign(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference dcref);
        void RefreshBladeDesign(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference dcref);
        bool IsPropertyParameterized(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference dref, string property);
        /// <summary>
        /// One of three members with no context argument, together with GetDataReference and
        /// GetUnit; it takes a native window handle as a raw IntPtr.
        /// </summary>
        void SetWindowHandle(IntPtr handle);
        void SetProperty(Melmedex.Core.Commands.IFullContext context, string property, object value);
        /// <summary>
        /// Batch form of SetProperty: each dictionary key is a property name string like
        /// SetProperty's, paired with its value as object.
        /// </summary>
        void SetProperties(Melmedex.Core.Commands.IFullContext context, System.Collections.Generic.Dictionary<string, object> propertyValues);
        bool WillBeUpdated(Melmedex.Core.Commands.IFullContext context);
        bool BetaOptionsEnabled(Melmedex.Core.Commands.IQueryContext context);
        Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GetContainerForSystemComponent(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference System, string ComponentName);
        Melmedex.Core.DataModel.DataReferenceSet GetResultsParameters(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ResultsContainer);
        List<Melmedex.Core.DataModel.DataReference> ReadPerformanceMapResults(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container);
        object GetEntityProperty(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Entity, string Name);
        string GetParameterUnit(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference Parameter);
        /// <summary>
        /// The lookup is keyed by both a design point and a parameter, and the result comes back as
        /// object, so callers must cast it.
        /// </summary>
        object GetParameterValue(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference DesignPoint, Melmedex.Core.DataModel.DataReference Parameter);
        void WriteOperatingPointsToParameterManager(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container);
        void ReadOperatingPointsFromParameterManager(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container);
        bool IsParameterInDesignPointUpToDate(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference parameter, Melmedex.Core.DataModel.DataReference designPoint);
        /// <summary>
        /// Design points are added one at a time with these two flags, or nPoints at once through
        /// CreateDesignPoints, and are removed one at a time by reference.
        /// </summary>
        Melmedex.Core.DataModel.DataReference CreateDesignPoint(Melmedex.Core.Commands.IFullContext context, bool exported, bool retained);
        List<Melmedex.Core.DataModel.DataReference> CreateDesignPoints(Melmedex.Core.Commands.IFullContext context, int nPoints);
        void DeleteDesignPoint(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference designPoint);
        /// <summary>
        /// Parameter values are passed as expression strings, both here per design point and in
        /// SetParameter, not as typed values.
        /// </summary>
        void SetParameterInDesignPoint(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference designPoint, Melmedex.Core.DataModel.DataReference parameter, string expression);
        Melmedex.Core.DataModel.DataReferenceSet GetAllDesignPoints(Melmedex.Core.Commands.IFullContext context);
        Melmedex.Core.DataModel.DataReferenceSet GetAllParameters(Melmedex.Core.Commands.IFullContext context);
        List<Melmedex.Core.DataModel.DataReference> GetCFXSystems(Melmedex.Core.Commands.IFullContext context);
        List<Melmedex.Core.DataModel.DataReference> GetFluentSystems(Melmedex.Core.Commands.IFullContext context);
        List<Melmedex.Core.DataModel.DataReference> GetInputParameters(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference systemRef);
        void SetParameter(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference parameter, string expression);
        string GetQuantityName(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference parameter);
        /// <summary>
        /// Needs neither a context nor a data reference, only the two strings.
        /// </summary>
        string GetUnit(String unitSystem, string quantityName);
    }
}
