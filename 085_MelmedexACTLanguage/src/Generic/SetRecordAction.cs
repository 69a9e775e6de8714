/*
 * Pairs an action that writes a value under a key in a DataBase with a nested operator that reads
 * a value back by key. Both are in the "Generic" category and build their definitions on first
 * use, caching them in static fields. At run time each reads its inputs by the same names it
 * declared, so a renamed input must be changed in both places.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.Generic
{
    public class SetRecordAction : ActionInstance
    {
        #region Record operator
        /// <summary>
        /// Operator form of the read: its value is whatever the database returns for the key.
        /// </summary>
        public class GetRecordOperator : OperatorInstance
        {
            #region Definition
            static private OperatorDefinition _definition;
            static public OperatorDefinition GetDefinition()
            {
                if (_definition == null)
                {
                    _definition = new OperatorDefinition(Repository.GetOrCreate().FindCategory("Generic"), typeof(GetRecordOperator), "GetRecord",
                        "Get record value from database.", typeof(Object));
                    // "DataBase" and "Key" are the exact names InternalGetValue looks up.
                    _definition.Inputs.Add(new InOutDefinition("DataBase", "DataBase.", typeof(DataBase)));
                    _definition.Inputs.Add(new InOutDefinition("Key", "Key.", typeof(string)));
                    
                }
                return _definition;
            }
            #endregion
            
            public GetRecordOperator(OperatorDefinition definition, int id, string workflowName)
                : base(definition, id, workflowName) { }
            
            #region Process
            
            public override object InternalGetValue()
            {
                // The as-casts turn a wrong-typed input into null; a null database then throws on
                // the GetRecord call.
                DataBase db = GetInputValue("DataBase") as DataBase;
                String key = GetInputValue("Key") as String;
                return db.GetRecord(key);
            }
            #endregion // Process
        }
        #endregion

        #region Definition
        static private ActionDefinition _definition;
        static public ActionDefinition GetDefinition()
        {
            if (_definition == null)
            {
                _definition = new ActionDefinition(Repository.GetOrCreate().FindCategory("Generic"), typeof(SetRecordAction), "SetRecord", 
                    "Set a new record in the database.");
                // The three input names must stay in step with the lookups in InternalExecute.
                _definition.Inputs.Add(new InOutDefinition("DataBase", "DataBase.", typeof(DataBase)));
                _definition.Inputs.Add(new InOutDefinition("Key", "Key", typeof(string)));
                _definition.Inputs.Add(new InOutDefinition("Record", "Record", typeof(object)));
            }
            return _definition;
        }
        #endregion

        public SetRecordAction(ActionDefinition definition, int id, string workflowName)
           : base(definition, id, workflowName) { }

        protected override void InternalExecute()
        {
            // A non-DataBase input becomes null here and the SetRecord call below throws
            // NullReferenceException; a non-string key becomes null.
            DataBase dataBase = GetInputValue("DataBase") as DataBase;
            String key = GetInputValue("Key") as string;
            object value = GetInputValue("Record");
            dataBase.SetRecord(key, value);
        }
    }
}
