/*
 * Supplies contact result values for a user result by handing each evaluation to a script-defined
 * reader. onstartpost builds that reader from the reader class names on the result and on its
 * solver; evaluate then points it at the current step, the contact chosen in the Contact property
 * and the side from Side, and lets it fill the collector. Without a reader, every collector id
 * gets zero values sized by the result name.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACTLSDYNA.Interfaces;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Analysis;

namespace LSDynaSolverExtension
{
    public class ResultContactController
    {
        readonly IMechanicalExtAPI _api;
        readonly IUserResult _result;
        private bool _isStarted;
        /// <summary>
        /// Null until onstartpost builds it, and null whenever GetReader fails; evaluate then falls
        /// back to zeros.
        /// </summary>
        private ICustomContactResultReader contactResultReader;

        public ResultContactController(IMechanicalExtAPI api, IUserResult result)
        {
            _api = api;
            _result = result;
        }

        public void onstartpost(IUserResult entity)
        {
            //Actually just a call back
            try
            {
                var className = _result.Attributes.GetStringValue("reader");
                var mresult = _result as IMechanicalUserResult;
                if (mresult != null)
                {
                    var dispreaderClassName = mresult.Analysis.Solver.Attributes.GetStringValue("reader");
                    contactResultReader = GetReader(className, dispreaderClassName, mresult.Analysis.Solver);
                }
                // Set only when nothing above threw; a non-mechanical result still counts as
                // started, with no reader.
                _isStarted = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
        public void onendpost(IUserResult result)
        {
            _isStarted = false;
        }
        /// <summary>
        /// Errors here are logged and then rethrown, unlike onstartpost, which only logs them.
        /// </summary>
        public void evaluate(IUserResult entity, IStepInfo stepInfo, IResultCollector collector)
        {
            try
            {
                if (contactResultReader != null)

                {
                    contactResultReader.SetCurrentStep(stepInfo);

                    var contactProperty = _result.Properties.GetByName("Contact");
                    // Reverses the decorated name that ResultContactPropertyController put into
                    // the option list.
                    var contactid = PropertyControllerObjBase.GetIdFromDecoratedName(contactProperty.ValueString);

                    var sideProperty = _result.Properties.GetByName("Side");
                    // Any Side value other than the exact string master selects the slave side.
                    var side = sideProperty.ValueString == "master" ? ContactSideEnum.Master : ContactSideEnum.Slave;

                    contactResultReader.SetContact(contactid);
                    contactResultReader.SetContactSide(side);
                    contactResultReader.GetValues(_result.Name, collector);
                }
                else
                {
                    foreach (var id in collector.Ids)
                    {
                        collector.SetValues(id, GetDefaultValues(id));
                    }
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        /// <summary>
        /// Zero-filled arrays: three components for Contact Force, one for every other name.
        /// </summary>
        public IEnumerable<double> GetDefaultValues(int entityId)
        {
            if (_result.Name == "Normal Pressure")
                return new double[1];
            else if (_result.Name == "Shear Pressure")
                return new double[1];
            else if(_result.Name== "Contact Force")
                return new double[3];
            else if (_result.Name == "Gap")
                return new double[1];
            return new double[1];
        }

        public void SetCurrentStep(int step)
        {
            //nothing to do
        }

        /// <summary>
        /// Looks up className in the extension's script scope and instantiates it with the analysis
        /// working directory, the solver's reader class name and the solver. Any exception there is
        /// swallowed, and an object that does not implement ICustomContactResultReader also comes
        /// back as null.
        /// </summary>
        ICustomContactResultReader GetReader(string className, string dispreaderClassName, IUserSolver solver)
        {
            object objReader = null;
            try
            {
                //get the Class by name from the resultReader scripting scope
                var objType = _result.Extension.ScriptScope.GetVariable(className);

                var mresult = _result as IMechanicalUserResult;
                if (mresult != null)
                {
                    //create an instance of the class
                    objReader = _result.Extension.ScriptEngine.Operations.CreateInstance(objType, new object[] { mresult.Analysis.WorkingDir, dispreaderClassName, solver});
                }
            }
            catch (Exception)
            {
            }
            if (objReader == null)
                return null;

            return objReader as ICustomContactResultReader;
        }


    }
}
