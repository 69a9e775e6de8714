/*
 * Holds a reader's registration metadata together with one instance created from it, plus that
 * same instance seen as ICanRead.
 */
using System.Diagnostics.CodeAnalysis;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider.Interfaces;


namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// Internal container for a Reader, its registration information and a few other bookkeeping things
    /// </summary>
    [SuppressMessage ( "StyleCop.CSharp.ReadabilityRules", "SA1600:ElementsMustBeDocumented", Justification = "This class is internal. No division needed" )]
    internal class ReaderContainer
    {
        internal readonly ReaderMetadata Metadata;

        internal readonly IReaderWriterItf ReaderInstance;

        internal readonly ICanRead CanReadInstance;
        internal ReaderContainer ( ReaderMetadata metadata ) 
        {
            Metadata = metadata;
            // The instance is created once, during construction, and both instance fields refer to
            // it.
            ReaderInstance = metadata.CreateInstance ();
            // This is a direct cast, so if the created instance does not implement ICanRead,
            // construction throws InvalidCastException.
            CanReadInstance = (ICanRead)ReaderInstance;
        }
            
    }
}
