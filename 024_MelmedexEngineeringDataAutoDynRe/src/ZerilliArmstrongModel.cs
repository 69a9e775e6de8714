/*
 * Defines the Zerilli Armstrong strength model. It only sets the model name and the parameter-name
 * pairs, and overrides nothing, so all reading and filling of data comes from AUTODYNModel.
 */
using System.Collections.Generic;



using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Core;


namespace Melmedex.EngineeringData.AutoDynReader
{
    public class ZerilliArmstrongModel : AUTODYNModel
    {
        public ZerilliArmstrongModel()
            : base("Zerilli Armstrong Strength")
        {
            #region Initialisation

            // Pairs each parameter name with its counterpart, e.g. "Hardening Constant#1 C1" with
            // "Hardening Constant #1". Keys must be unique, because Add throws on a duplicate and
            // the constructor would then fail.
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Initial Yield Stress Y", "Yield Stress");
            _parameterMap.Add("Hardening Constant#1 C1", "Hardening Constant #1");
            _parameterMap.Add("Hardening Constant#2 C2", "Hardening Constant #2");
            _parameterMap.Add("Hardening Constant#3 C3", "Hardening Constant #3");
            _parameterMap.Add("Hardening Constant#4 C4", "Hardening Constant #4");
            _parameterMap.Add("Hardening Constant#5 C5", "Hardening Constant #5");
            _parameterMap.Add("Hardening Constant n", "Hardening Constant n");         
            _parameterMap.Add("Reference Strain Rate (/sec)", "Ref. Strain Rate (/s)");

            #endregion

        }
        


        
    }
}
