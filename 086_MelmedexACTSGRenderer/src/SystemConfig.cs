/*
 * Points the scene-graph engine at its files under the installation root. Construction fails with
 * an Exception naming the path if the textures folder, the fonts folder or the debug control file
 * is missing.
 */
using System;
using System.IO;
using Melviren.SceneGraph.Components;

namespace Melmedex.ACT.SGRenderer
{
    /// <summary>
    /// The engine's configuration in an installation: the graphics files under the installation
    /// root ($AWP_ROOT), the temporary folder the plain configuration picks.
    /// </summary>
    class SystemConfig : IConfiguration
    {
        private readonly bool _useSoftware;
        private readonly string _root;

        public SystemConfig(bool p_softwareRenderer)
        {
            _useSoftware = p_softwareRenderer;
            _root = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;

            // These checks run only here, at construction; the schema file is not checked.
            if (!Directory.Exists(ImagePath()))
                throw new Exception(string.Format("Image Path: {0} does not exist!", ImagePath()));
            if (!Directory.Exists(FontPath()))
                throw new Exception(string.Format("Font Path: {0} does not exist!", FontPath()));
            if (!File.Exists(DebugControlFile()))
                throw new Exception(string.Format("DebugControl Path: {0} does not exist!", DebugControlFile()));
        }

        public string FontPath() { return Path.Combine(_root, "Graphics", "Fonts"); }

        public string ImagePath() { return Path.Combine(_root, "Graphics", "Textures"); }

        public string RootPath() { return _root; }

        /// <summary>
        /// The temporary folder comes from a new Config, built on each call with the same
        /// software-rendering flag.
        /// </summary>
        public string TempDirPath() { return new Config(_useSoftware, false).TempDirPath(); }

        public string DebugControlFile() { return Path.Combine(_root, "Graphics", "DebugControl", "Graphics.ini"); }

        public bool UseSoftwareGL() { return _useSoftware; }

        public string SchemaFilePath() { return Path.Combine(_root, "Graphics", "Schema_melmedex.ini"); }
    }
}
