/*
 * Resolves the scene-graph renderer's file locations. The static constructor chooses a per-process
 * temporary directory once for all instances. The font, texture, debug-control and schema paths
 * are built from the folder two levels above the executing assembly. The instance constructor logs
 * these paths and throws if the texture folder, the font folder or the debug-control file is
 * missing, so a Config object exists only when all three were found. The getters return the stored
 * values unchanged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using Melviren.SceneGraph.Components;

using Melmedex.Utilities;

namespace Melmedex.ACT.SGRenderer
{
  class Config : IConfiguration
  {
    /// <summary>
    /// This is static and set once by the static constructor, so every Config instance reports the
    /// same temporary directory.
    /// </summary>
    private static string _tmpDir;

    private bool _useSoftware;
    private string _root;
    private string _fontPath;
    private string _imagePath;
    private string _debugCtrlPath;
    private string _schemaFile;

    static Config( )
    {
      var melmedexTemp = MelmedexTemporaryDirectory;
      // With process id 4120 and "scenegraph.4120.0" already present, the loop picks
      // "scenegraph.4120.1".
      var prefix = string.Format( "scenegraph.{0}", Process.GetCurrentProcess( ).Id );

      // Pre-create directory to use - pick the first of up to 1000
      // candidates that does not exist yet
      for( int i = 0; i != 1000; ++i )
      {
        var path = Path.Combine( melmedexTemp, string.Format( "{0}.{1}", prefix, i ) );

        if( !Directory.Exists( path ) )
        {
          melmedexTemp = path;
          break;
        }
      }

      // If all 1000 candidates exist, melmedexTemp is still the shared base directory, so that
      // directory is used as it is.
      Directory.CreateDirectory( melmedexTemp );
      _tmpDir = melmedexTemp;
    }

    /// <summary>
    /// Per-user, per-version folder under $(TEMP), e.g. "MELMEDEX.jdoe.&lt;version&gt;".
    /// </summary>
    public static string MelmedexTemporaryDirectory
    {
      get
      {
        return Path.Combine( Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand( "$(TEMP)" ),
                             string.Format( "MELMEDEX.{0}.{1}", Environment.UserName,
                                  Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString ) );
      }
    }

    private static bool IsDevelopmentInstall( )
    {
      return false;
    }

    public Config( bool p_softwareRenderer )
      : this( p_softwareRenderer, false )
    {
    }

    public Config( bool p_softwareRenderer, bool p_testingMode )
    {
      _useSoftware = p_softwareRenderer;

      FileInfo fi = new FileInfo( System.Reflection.Assembly.GetExecutingAssembly( ).Location );

      // For an assembly in R/bin/x64, the assembly's directory is R/bin/x64 and its parent's
      // parent is R.
      _root = fi.Directory.Parent.Parent.FullName;
      _fontPath = _root + "/Graphics/Fonts";
      _imagePath = _root + "/Graphics/Textures";
      _debugCtrlPath = _root + "/Graphics/DebugControl";
      _schemaFile = _root + "/Graphics/Schema_melmedex.ini";

      // Testing mode changes only the debug-control file name; the DebugControl folder stays the
      // same.
      var file = "Graphics.ini";
      if (p_testingMode)
        file = "SceneGraph_tests.ini";

      _debugCtrlPath = _debugCtrlPath + "/" + file;

      
      TraceWriter.WriteLine( "Font  : {0}", _fontPath );
      TraceWriter.WriteLine( "Image : {0}", _imagePath );
      TraceWriter.WriteLine( "Debug : {0}", _debugCtrlPath );

      // The checks run in the order images, fonts, debug file, so the first missing item is the
      // one reported; the schema file is not checked.
      if( !Directory.Exists( _imagePath ) )
      {
        throw new Exception( string.Format( "Image Path: {0} does not exist!", _imagePath ) );
      }

      if( !Directory.Exists( _fontPath ) )
      {
        throw new Exception( string.Format( "Font Path: {0} does not exist!", _fontPath ) );
      }

      if( !File.Exists( _debugCtrlPath ) )
      {
        throw new Exception( string.Format( "DebugControl Path: {0} does not exist!", _debugCtrlPath ) );
      }
    }

    public string FontPath( )
    {
      return _fontPath;
    }

    public string ImagePath( )
    {
      return _imagePath;
    }

    public string RootPath( )
    {
      return _root;
    }

    public string TempDirPath( )
    {
      return _tmpDir;
    }

    public string DebugControlFile( )
    {
      return _debugCtrlPath;
    }

    public bool UseSoftwareGL( )
    {
      return _useSoftware;
    }

    public string SchemaFilePath( )
    {
      return _schemaFile;
    }
  }
}
