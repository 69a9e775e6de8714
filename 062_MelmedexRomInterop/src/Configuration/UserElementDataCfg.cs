using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration for User Element Data. During the setup process, the user is
    /// responsible for entering all the configuration for User Element Data.
    /// </summary>
    public sealed class UserElementDataCfg : Configuration
    {
        private UserElementDataCfg(nint ptr) : base(ptr)
        {
        }

        /// <summary>
        /// Configures a Polyhedron Data of the user elements.
        /// </summary>
        /// <returns>PolyhedronDataCfg.</returns>
        /// <exception cref="Melmedex.Rom.Interop.Common.RomInteropException">
        /// Can throw exceptions depending on the current state of the API.
        /// </exception>
        public PolyhedronDataCfg ConfigurePolyhedronData()
        {
          // BuildAsMember creates the native sub-configuration and wraps it, and a failure in the
          // current API state surfaces as an exception.
          return BuildAsMember<PolyhedronDataCfg>(Wrapper.RomUserElementDataCfgConfigurePolyhedronData);
        }

        /// <summary>
        /// Configures a Polygon Data of the user elements.
        /// </summary>
        /// <returns>PolygonDataCfg.</returns>
        /// <exception cref="Melmedex.Rom.Interop.Common.RomInteropException">
        /// Can throw exceptions depending on the current state of the API.
        /// </exception>
        public PolygonDataCfg ConfigurePolygonData()
        {
          return BuildAsMember<PolygonDataCfg>(Wrapper.RomUserElementDataCfgConfigurePolygonData);
        }

        /// <summary>
        /// Gets the configuration for the Polyhedron data of the user elements.
        /// </summary>
        /// <param name="output">Polyhedron cfg.</param>
        /// <returns>True if succeeded.</returns>
        /// <exception cref="Melmedex.Rom.Interop.Common.RomInteropException">
        /// Can throw exceptions depending on the current state of the API.
        /// </exception>
        public bool TryGetPolyhedronDataCfg(out PolyhedronDataCfg output)
        {
          // The out handle is wrapped even when the call reports failure, so callers should trust
          // output only when the returned flag is true.
          var ret = Wrapper.RomUserElementDataCfgTryGetPolyhedronDataCfg(Ptr, out nint ptr);
          // GetObjectWrapper may hand back an existing wrapper for the same handle, so repeated
          // calls can return the same instance.
          output = GetObjectWrapper<PolyhedronDataCfg>(ptr);
          return ret;
        }

      /// <summary>
      /// Gets the configuration for the Polygon data of the user elements.
      /// </summary>
      /// <param name="output">Polygon cfg.</param>
      /// <returns>True if succeeded.</returns>
      /// <exception cref="Melmedex.Rom.Interop.Common.RomInteropException">
      /// Can throw exceptions depending on the current state of the API.
      /// </exception>
      public bool TryGetPolygonDataCfg(out PolygonDataCfg output)
      {
        // As with the polyhedron lookup, check the returned flag before using output, because the
        // handle is wrapped regardless of it.
        var ret = Wrapper.RomUserElementDataCfgTryGetPolygonDataCfg(Ptr, out nint ptr);
        output = GetObjectWrapper<PolygonDataCfg>(ptr);
        return ret;
      }
    }
}
