/*
 * Times code blocks and logs them to a text file in the temp folder. The file is opened lazily on
 * first use of LogFile and shared through one static StreamWriter. Timer returns an
 * EmptyPerformanceTimer, whose constructor and Dispose do nothing, so using blocks around Timer
 * record nothing. Tolerance sets the millisecond threshold for PerformanceTimer's log lines.
 */
using System;
using System.IO;
using System.Diagnostics;


namespace Melmedex.EngineeringData.Utilities
{
    public static class Performance
    {
        /// <summary>
        /// This stays null until LogFile first opens it, and LogFileReady reports exactly that.
        /// </summary>
        private static StreamWriter strmWriter = null;

        private class PerformanceTimer : IDisposable
        {
            Stopwatch swInstance;
            string tagName = string.Empty;
            public PerformanceTimer(string Tag)
            {
                // Reading LogFile opens the stream, so the date header is written once, by the
                // first timer created before the file exists.
                if (!Performance.LogFileReady)
                {
                    Performance.LogFile.WriteLine(DateTime.Now.Date);
                }

                tagName = Tag;

                swInstance = Stopwatch.StartNew();
            }

            public void Dispose()
            {
                swInstance.Stop();
                // ElapsedMilliseconds accounts for Stopwatch.Frequency, so the unit is ms on any
                // hardware.
                long ticks = swInstance.ElapsedMilliseconds; // elapsed time in ms
                // Only durations strictly above Tolerance, 100 ms by default, are logged, and each
                // line is flushed at once.
                if (ticks > Performance.Tolerance)
                {
                    Performance.LogFile.WriteLine(ticks + "\tms elapsed time for: " + tagName);
                    Performance.LogFile.Flush();
                }
            }

        }

        private class EmptyPerformanceTimer : IDisposable
        {
            public EmptyPerformanceTimer(string Tag)
            {

            }

            public void Dispose()
            {

            }

        }

        private static void OpenStream()
        {
            string strFileLoc = System.IO.Path.GetTempPath();            
            // Constructing a StreamWriter from a path creates or overwrites the file, so each
            // process run starts a fresh log.
            strmWriter = new StreamWriter(strFileLoc + @"\EngDataPerformance.txt");

        }

        private static void CloseStream()
        {
            strmWriter.Close();
        }

        public static StreamWriter LogFile
        {
            get
            {
                if (strmWriter == null)
                {
                    OpenStream();
                }
                return strmWriter;
            }
            set
            {

            }
        }

        public static bool LogFileReady
        {
            get
            {
                return (strmWriter != null);
            }
            set
            {

            }
        }

        public static IDisposable Timer(string Tag)
        {
            return new EmptyPerformanceTimer(Tag);
        }

        static int _tol = 100;
        public static int Tolerance
        {
            get
            {
                return _tol;
            }
            set
            {
                _tol = value;
            }
        }

        static bool _skipCode = false;

        public static bool SkipCode
        {
            get
            {
                return _skipCode;
            }
            set
            {
                _skipCode = value;
            }
        }
    }
}
