// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using Melmedex.ProjectReporting.Commands;

namespace Melmedex.ParameterManager.Data
{
    /// <summary>
    /// Observer of the design points' report images: when they change, the report settings of the containers
    /// the add-in names take the new image paths.
    /// </summary>
    public class ApplyDesignPointReportImageUpdates : IEventObserver, IEventFilter
    {
        public const string Topic = "DesignPointReportImagesChanged";

        private readonly Func<IQueryContext, List<DataObjectContainer>> _getContainers;

        public ApplyDesignPointReportImageUpdates(Func<IQueryContext, List<DataObjectContainer>> getContainers)
        {
            _getContainers = getContainers;
        }

        public bool IsMatch(IEvent eventInfo)
        {
            return eventInfo.Topic == Topic;
        }

        public void Receive(IEvent eventInformation)
        {
            IFullContext context = CurrentContext.AsCommandContext;
            var paths = GetAllDesignPointReportImagePathsCommand.InvokeAndWait(context);
            foreach (DataObjectContainer container in _getContainers(context))
                foreach (var setting in container.GetDataObjectsByType<DesignPointReportSettingEntity>().ToList())
                    setting.ReplaceReportImagePaths(paths);
        }
    }
}
