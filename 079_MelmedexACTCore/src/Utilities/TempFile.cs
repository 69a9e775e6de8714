using System;
using System.IO;

namespace Melmedex.ACT.Core.Utilities
{
    /// <summary>
    /// A file that lives as long as this object: it is deleted when the object is disposed or
    /// collected.
    /// </summary>
    public class TempFile : IDisposable
    {
        public TempFile(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; private set; }

        public void Dispose()
        {
            Delete();
            GC.SuppressFinalize(this);
        }

        ~TempFile()
        {
            Delete();
        }

        private void Delete()
        {
            try
            {
                if (File.Exists(Filename))
                    File.Delete(Filename);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
