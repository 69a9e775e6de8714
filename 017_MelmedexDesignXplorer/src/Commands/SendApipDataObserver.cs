using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.Commands.Apip;
using Melmedex.Utilities;
using Melmedex.Utilities.Apip;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// APIP data collection implementation.
    /// </summary>
    internal class SendApipDataObserver : IEventFilter, IEventObserver
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SendApipDataObserver()
        {
            // subscribe first for message filter
            EventManager.FrameworkInstance.Subscribe(this, this);
        }

        #region IEventFilter Members

        /// <summary>
        /// Determines whether the event is to be ignored or processed.  Only process alias events.
        /// </summary>
        /// <param name="eventInformation">The event.</param>
        /// <returns>A boolean indicating whether this event is propagated to the observer.</returns>
        public bool IsMatch(IEvent eventInformation)
        {
            // Only the AboutToSendApipData event on the Project topic reaches Receive; every other
            // event is filtered out here.
            return eventInformation.Topic == "Project" && eventInformation.Name == "AboutToSendApipData";
        }
        #endregion

        #region IEventObserver Members

        /// <summary>
        /// Receives the specified event.
        /// </summary>
        /// <param name="eventInformation">The event information.</param>
        public void Receive(IEvent eventInformation)
        {
            // Same check as the filter, so Receive ignores other events even if it is called
            // directly.
            if (eventInformation.Name == "AboutToSendApipData") //Send APIP data
            {
                IQueryContext context = (IQueryContext)eventInformation.GetData("CommandContext");
                SessionDataCollector collector = new SessionDataCollector();

                // A failure while collecting data is only traced so the APIP send can go on. The
                // rest of the accumulator data is skipped if session data throws first.
                try
                {
                    IDictionary<string, object> data = collector.Collect(context);

                    AddData(context.ApipService, data);
                    AddData(context.ApipService, Singleton<DataAccumulator>.Instance);
                }
                catch (Exception ex)
                {
                    TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", ex.Message);
                }

                // The accumulator is reset even when collection failed, so counts never carry over
                // into the next report.
                Singleton<DataAccumulator>.Instance.Reset();
            }
        }

        /// <summary>
        /// Adds the specified APIP data.
        /// </summary>
        /// <param name="apipService">The APIP service.</param>
        /// <param name="data">The data.</param>
        public void AddData(IApipService apipService, IEnumerable<KeyValuePair<string, object>> data)
        {
            // Exits before the loop when collection is off, so no conversions are done and nothing
            // is logged.
            if (!apipService.ShouldCollectData) return;

            foreach (KeyValuePair<string, object> keyValue in data)
            {
                try
                {
                    string key = keyValue.Key;
                    object value = keyValue.Value;

                    // Order matters: string is checked before IEnumerable because string is also
                    // enumerable and would otherwise be treated as statistics.
                    if (value is string)
                    {
                        apipService.AddData(key, (string)value);
                    }
                    else if (value is bool)
                    {
                        apipService.AddData(key, (bool)value);
                    }
                    else if (value is int)
                    {
                        apipService.AddData(key, (int)value);
                    }
                    else if (value is double)
                    {
                        apipService.AddData(key, (double)value);
                    }
                    else if (value is IEnumerable)
                    {
                        AddStatisticsData(apipService, key, value);
                    }
                    else if (value != null)
                    {
                        // Other non-null values are sent as invariant-culture text so the format
                        // does not depend on the user's locale. Null values are dropped.
                        apipService.AddData(key, Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                }
                catch (Exception ex)
                {
                    // One bad entry is only logged, so the remaining keys are still sent.
                    LogService.Debug(nameof(SendApipDataObserver) + $".{nameof(AddData)}: Ignoring exception from {{0}}: {{1}} at {{2}}", keyValue, ex.Message, ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Adds statistics data to APIP service.
        /// </summary>
        /// <param name="apipService">The APIP service.</param>
        /// <param name="key">The key of the data.</param>
        /// <param name="value">The value of the data.</param>
        private void AddStatisticsData(IApipService apipService, string key, object value)
        {
            // Only lists of double produce statistics; other enumerables and empty lists add
            // nothing, because Min and Max throw on an empty sequence.
            IList<double> values = value as IList<double>;

            if (values != null && values.Count > 0)
            {
                // For example, key "T" with values 1, 2 and 6 sends T.Min=1, T.Max=6 and
                // T.Average=3.
                apipService.AddData(key + ".Min", values.Min());
                apipService.AddData(key + ".Max", values.Max());
                apipService.AddData(key + ".Average", values.Average());
            }
        }
        #endregion
    }
}
