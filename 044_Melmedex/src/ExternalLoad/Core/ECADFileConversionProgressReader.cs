using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Melmedex.Core;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Locale = Melmedex.Core.Locale;

namespace Melmedex.ExternalLoad.Core
{
    /// <summary>
    /// Reads the progress output of the external ECAD File Converter.
    /// Parses the text progress output of the ECAD converter and
    /// updates the progress monitor accordingly.
    /// </summary>
    internal class ECADFileConversionProgressReader : IDisposable
    {
        #region Member Variables

        private readonly string progressFile;
        private readonly IProgressMonitor progressMonitor;
        private readonly Queue<string> errorMessages = new Queue<string>();
        private StreamReader progressStream;
        /// <summary>
        /// Volatile so the loop on the monitor thread sees the stop request made by the converter
        /// thread.
        /// </summary>
        private volatile bool shouldStop;
        /// <summary>
        /// Holds the text of a last line that had no terminator yet, so it is joined with the rest
        /// on the next pass instead of being parsed half-written.
        /// </summary>
        private string partialLine;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Constructor for progress reader.
        /// </summary>
        /// <param name="progressFile">External Conversion Progress File Path</param>
        /// <param name="progressMonitor">Progress monitor to update</param>
        internal ECADFileConversionProgressReader(string progressFile, IProgressMonitor progressMonitor)
        {
            this.progressFile = progressFile;
            this.progressMonitor = progressMonitor;
            this.shouldStop = false;
        }

        #endregion Constructors

        public string FileIdentifier { get; set; }

        /// <summary>
        /// List of error messages encountered during the conversion
        /// </summary>
        public IEnumerable<string> ErrorMessages
        {
            get { return errorMessages; }
        }

        /// <summary>
        /// Request that the shouldStop is stopped.
        /// This method must be called before Dispose.
        /// </summary>
        public void RequestStop()
        {
            this.shouldStop = true;
        }

        #region IDisposable Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            // Throws if the log file was never opened, because progressStream is then null;
            // MonitorProgress already disposes the stream itself.
            this.progressStream.Dispose();
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members

        #region Public Methods

        /// <summary>
        /// Commences the monitoring of the progress of the external ECAD file converter.
        /// </summary>
        internal void MonitorProgress()
        {
            try
            {
                while (!this.shouldStop)
                {
                    UpdateProgress();
                    Thread.Sleep(500);
                }

                // One more pass after the stop request picks up lines the translator wrote just
                // before it exited.
                UpdateProgress();
            }
            finally
            {
                if (this.progressStream != null)
                {
                    this.progressStream.Dispose();
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Reads data from the text file output of the external ECAD Converter and extracts
        /// the percentage completion, and progress details which are used to update
        /// the progress monitor.
        /// </summary>
        private void UpdateProgress()
        {
            if (this.progressStream == null)
            {
                // The translator may not have created the log yet; polling simply retries after
                // the next sleep.
                if (!File.Exists(this.progressFile))
                {
                    return;
                }

                this.progressStream = new StreamReader(
                    new BufferedStream(
                        new FileStream(this.progressFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)));
            }

            while (!this.progressStream.EndOfStream)
            {
                var line = this.progressStream.ReadLine();
                bool atEnd = this.progressStream.EndOfStream;

                if (atEnd)
                {
                    // Drops the read-ahead buffer and moves the raw stream to the file's last byte,
                    // then reads it to see whether the last line ended with a line break.
                    this.progressStream.DiscardBufferedData();
                    this.progressStream.BaseStream.Seek(-1, SeekOrigin.End);

                    switch ((char)this.progressStream.Read())
                    {
                        case '\n':
                        case '\r':
                            // Ignore any remaining carriage returns, they can mess up the output.
                            break;

                        default:
                            // Without a trailing line break the line may still be growing, so it
                            // is kept back and the read stops until the next poll.
                            this.partialLine = line;
                            return;
                    }
                }

                if (!string.IsNullOrEmpty(this.partialLine))
                {
                    line = this.partialLine + line;
                    this.partialLine = string.Empty;
                }

                UpdateProgress(line);
                if (atEnd)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Process a line of the external ECAD conversion output
        /// which could contain useful information for updating the progress monitor
        /// </summary>
        /// <param name="line">Line of conversion file</param>
        private void UpdateProgress(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            var reg = new Regex(".+% complete:*", RegexOptions.IgnoreCase);
            var regError = new Regex("Import Error:*", RegexOptions.IgnoreCase);

            if (reg.IsMatch(line))
            {
                this.ProcessCompletionMessage(line);
            }
            else if (regError.IsMatch(line))
            {
                this.ProcessErrorMessage(line);
            }
        }

        /// <summary>
        /// Updates the progress monitor based on a completion status message from the converter
        /// </summary>
        /// <param name="line">Line of conversion file</param>
        private void ProcessCompletionMessage(string line)
        {
            if (this.progressMonitor.ProgressStatus != ProgressStatus.InProgress)
            {
                return;
            }

            var words = line.Split(':');
            // Expects pairs of "NN% complete" and a description, so an odd number of parts is
            // ignored as malformed.
            if (words.Length % 2 != 0)
            {
                return;
            }

            // Parse each % completion and description string and update progress accordingly.
            for (var i = 0; i < words.Length; i += 2)
            {
                var percentString = words[i];
                int percentComplete;
                // The 10 characters cut off are "% complete", so "  42% complete" leaves "  42",
                // which int.TryParse accepts with its surrounding whitespace.
                if (percentString.Length <= 10
                    || !int.TryParse(percentString.Substring(0, percentString.Length - 10), out percentComplete))
                {
                    continue;
                }

                this.progressMonitor.TaskDetails = Locale.Message.Format("Translating {0} : {1}", FileIdentifier, words[i + 1]);
                // The monitor takes an increment, so the absolute percentage is turned into the
                // difference from the work already reported.
                this.progressMonitor.UpdateTask(percentComplete - this.progressMonitor.CompletedWorkUnits);
            }
        }

        /// <summary>
        /// Processes an error message from the convert
        /// </summary>
        /// <param name="line">Line of conversion file</param>

        private void ProcessErrorMessage(string line)
        {
            // Splits at the first colon only, so colons inside the message text are kept.
            var words = line.Split(new[] { ':' }, 2);
            // A line with no colon gives one part and is dropped.
            if (words.Length % 2 != 0)
            {
                return;
            }

            for (var i = 1; i < words.Length; i += 2)
            {
                this.errorMessages.Enqueue(words[i]);
            }
        }

        #endregion Private Methods
    }
}
