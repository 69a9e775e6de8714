using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;
using System;
using Melmedex.ACT.Core.Utilities;

namespace Melmedex.ACT.Core.SimData
{
    /// <summary>
    /// A factory that constructs application objects
    /// In code that's intended to run independent of Mechanical, 
    /// use the Construct methods to create application objects.
    /// </summary>
    public class SimulationFactory
    {
        /// <summary>
        /// Creates a single property.
        /// </summary>
        /// <param name="extension">The extension which this created property would belong to.</param>
        /// <returns>The new property.</returns>
        /// <exception cref="System.Exception">Extension can't be null</exception>   
        public static ISimProperty CreateProperty( Extension extension )
        {
            // Every overload rejects a missing owner before construction, throwing a plain
            // Exception rather than an ArgumentNullException.
            if( extension == null )
            {
                throw new Exception( "Extension can't be null" );
            }
            return new SimProperty( extension );
        }

        /// <summary>
        /// Creates a multi-properties group.
        /// </summary>
        /// <param name="extension">The extension which this created property would belong to.</param>
        /// <returns>The new multi-properties group.</returns>
        /// <exception cref="System.Exception">Extension can't be null</exception>   
        public static ISimPropertyGroup CreatePropertyGroup( Extension extension ) 
        {
            if( extension == null )
            {
                throw new Exception( "Extension can't be null" );
            }
            return new SimPropertyGroup( extension );
        }

        /// <summary>
        /// Creates a 2-column (input & output) property table.
        /// </summary>
        /// <param name="extension">The extension which this created property would belong to.</param>
        /// <returns>The new 2-column (input & output) property table.</returns>
        /// <exception cref="System.Exception">Extension can't be null</exception>   
        public static ISimPropertyTable CreatePropertyTable( Extension extension ) 
        {
            if( extension == null )
            {
                throw new Exception( "Extension can't be null" );
            }
            return new SimPropertyTable( extension );
        }

        /// <summary>
        /// Creates a simulation property as indicated by the given type name, it could be a property, property group or property table.
        /// </summary>
        /// <param name="typeName">Type name.</param>
        /// <param name="extension">The extension which this created property would belong to.</param>
        /// <exception cref="System.Exception">Extension can't be null</exception>   
        /// <returns>The new property.</returns> 
        public static ISimProperty CreateProperty(string typeName, Extension extension ) 
        {
            if( extension == null )
            {
                throw new Exception( "Extension can't be null" );
            }
            // Type names are matched case-sensitively against exactly "property", "propertygroup"
            // and "propertytable".
            switch(typeName)
            {
                case "property": return CreateProperty(extension);
                case "propertygroup": return CreatePropertyGroup(extension);
                case "propertytable": return CreatePropertyTable(extension);
            }
            // An unknown or null type name returns null instead of throwing, so callers must check
            // the result.
            return null;
        }

        /// <summary>
        /// Creates a single property.
        /// </summary>
        /// <param name="application">The current application.</param>
        /// <returns>The new property.</returns>
        /// <exception cref="System.Exception">Application can't be null</exception> 
        public static ISimProperty CreateProperty( ApplicationAPI application )
        {
            if( application == null ){
                throw new Exception( "Application can't be null" );
            }
            // Application-bound objects get a fresh id from the application context and no owning
            // extension.
            return new SimProperty( application, null, application.ApplicationContext.NewId );
        }

        /// <summary>
        /// Creates a multi-properties group.
        /// </summary>
        /// <param name="application">The current application.</param>
        /// <returns>The new multi-properties group.</returns>
        /// <exception cref="System.Exception">Application can't be null</exception> 
        public static ISimPropertyGroup CreatePropertyGroup( ApplicationAPI application ) 
        {
            if( application == null ){
                throw new Exception( "Application can't be null" );
            }
            return new SimPropertyGroup(application, null, application.ApplicationContext.NewId );
        }

        /// <summary>
        /// Creates a 2-column (input & output) property table.
        /// </summary>
        /// <param name="application">The current application.</param>
        /// <returns>The new 2-column (input & output) property table.</returns>
        /// <exception cref="System.Exception">Application can't be null</exception>  
        public static ISimPropertyTable CreatePropertyTable( ApplicationAPI application ) 
        {
            if( application == null ){
                throw new Exception( "Application can't be null" );
            }
            return new SimPropertyTable( application, null, application.ApplicationContext.NewId );
        }

        /// <summary>
        /// Creates a simulation property as indicated by the given type name, it could be a property, property group or property table.
        /// </summary>
        /// <param name="typeName">Type name.</param>
        /// <param name="application">The current application.</param>             
        /// <exception cref="System.Exception">Application can't be null</exception>             
        /// <returns>The new property.</returns>        
        public static ISimProperty CreateProperty( string typeName, ApplicationAPI application ) 
        {
            if( application == null ){
                throw new Exception( "Application can't be null" );
            }
            switch(typeName)
            {
                case "property": return CreateProperty( application );
                case "propertygroup": return CreatePropertyGroup( application );
                case "propertytable": return CreatePropertyTable( application );
            }
            // An unrecognised type name yields null, the same as in the extension overload.
            return null;
        }
    }
}
