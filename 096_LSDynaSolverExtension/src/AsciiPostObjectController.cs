/*
 * Base class for post-processing user objects. Each subclass names one property through
 * FigurePropertyName, and the host callbacks below are routed to that property. Initialisation and
 * activation rebuild the property's choices through FillOptions, and initialisation also logs a
 * deprecation warning. Generation only reports progress; afterwards the property's
 * IAsciiFigureController builds its content. The object is then selected by running a JScript
 * command built from its general-load id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;

namespace LSDynaSolverExtension
{
	public abstract class AsciiPostObjectController : IDisposable
    {
        protected readonly IMechanicalExtAPI _extApi;
        /// <summary>
        /// The user object this controller serves; its Analysis and Id are used to find the
        /// general-load id after generation.
        /// </summary>
        private readonly IMechanicalUserObject _entity;

        
        protected AsciiPostObjectController(
            Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api,
            Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserObject entity)
         {
             _extApi = api;
             _entity = entity;
         }

        /// <summary>
        /// Reports 100 percent at once and returns true, so the generation step itself does no
        /// work; the content is built in onaftergenerate.
        /// </summary>
        public bool ongenerate(IUserObject load, Func<int, string, bool> progressFunction)
        {
            progressFunction.Invoke(100, "Generating data...");
            return true;
        }

        /// <summary>
        /// The property named by FigurePropertyName is dereferenced without a null check, so it
        /// must exist on the object; `load as IUserLoad` passes null along if the object is not a
        /// load.
        /// </summary>
        public void onaftergenerate(IUserObject load)
        {
            var figureProperty = FigurePropertyName;
            var prop = load.Properties.GetByName(figureProperty);
            if (prop.Controller is IAsciiFigureController c)
            {
                c.internalgenerate(load as IUserLoad, prop);
            }
            activateaftergenerate();
        }

        /// <summary>
        /// Same lookup as onaftergenerate, but the figure controller clears its data and the object
        /// is not reselected.
        /// </summary>
        public void oncleardata(IUserObject load)
        {
            var figureProperty = FigurePropertyName;
            var prop = load.Properties.GetByName(figureProperty);
            if (prop.Controller is IAsciiFigureController c)
            {
                c.oncleardata(load as IUserLoad, prop);
            }
        }

        /// <summary>
        /// The warning is logged only when the host application is a MechanicalApplication;
        /// otherwise only the choices are filled.
        /// </summary>
        public void oninit(IUserObject load)
        {
            var figureProperty = FigurePropertyName;
            var prop = load.Properties.GetByName(figureProperty);
            FillOptions(load, prop);
            var caption = load.Caption;
            var text = caption + " " + LSDynaSolverExtension.ID_OldTrackerDeprecated;
            if (_extApi.Application is MechanicalApplication app)
            {
                app.LogWarning(text);
            }

        }

        /// <summary>
        /// The choices are rebuilt on every activation, so the list matches the current state
        /// rather than the state at creation.
        /// </summary>
        public void onactivate(Melmedex.ACT.Interfaces.UserObject.IUserObject load)
        {
            var figureProperty = FigurePropertyName;
            var prop = load.Properties.GetByName(figureProperty);
            FillOptions(load, prop);

        }

        /// <summary>
        /// Does nothing if the API is not a MechanicalExtensionAPI, if the id lookup returns -1, or
        /// if no jscript engine is found. For general-load id 42 the command is "ids = 42;"
        /// followed by a SelectItems call on the empty string plus ids; InvariantCulture keeps
        /// locale separators out of the number.
        /// </summary>
        private void activateaftergenerate()
        {
            var api = _extApi as MechanicalExtensionAPI;
            
            if (api!=null)
            {
                var dataAccess = new MechanicalTools.SimulationDataAccess(api, _entity.Analysis);
                var loadId = dataAccess.GetGeneralLoadIDByLoadID(_entity.Id);
                if (loadId != -1)
                {
                    var mechApp = api.Application as MechanicalApplication;
                    if (mechApp != null)
                    {
                        var scriptEngine = mechApp.ScriptByName("jscript") as JScriptEngine;
                        var commandText = "ids = " + loadId.ToString(CultureInfo.InvariantCulture) + ";\n";
                        // In this verbatim string the doubled quotes yield `""+ `, a JScript empty
                        // string followed by +, so ids is passed to SelectItems as a string.
                        var dsLiteral = @"""""+ ";
                        commandText += "DS.Script.SelectItems(" + dsLiteral + "ids)\n";
                        var returnValue = new Dictionary<string, object>();
                        scriptEngine?.ExecuteCommand(commandText, null, returnValue);
                    }
                }
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Implementations clear and refill simProperty's options; called from oninit and
        /// onactivate.
        /// </summary>
        protected abstract void FillOptions(IUserObject load, ISimProperty simProperty);

        /// <summary>
        /// Name of the property that receives the generate and clear calls and whose options
        /// FillOptions fills.
        /// </summary>
        public abstract string FigurePropertyName { get; }
    }
}
