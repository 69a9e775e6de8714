/*
 * Validates the pseudo end time of dynamic relaxation. A value below 1e-300, so zero or negative,
 * logs an error through the mechanical application and fails validation. The constructor stores
 * its arguments, but isvalid works only from the ones it is given.
 */
using System;

using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;

using MechanicalTools;


using Melmedex.ACT.Interfaces.Common;


namespace LSDynaSolverExtension
{
    public class DynamicRelaxationPseudoTimeObj
    {
        private readonly IMechanicalExtAPI _api;
        private readonly IUserLoad _entity;
        private readonly ISimProperty _prop;

        public DynamicRelaxationPseudoTimeObj(IMechanicalExtAPI api, IUserLoad entity, ISimProperty prop)
        {
            _api = api;
            _entity = entity;
            _prop = prop;
        }

        public bool isvalid(IUserObject entity, ISimProperty prop)
        {
            double endTime = Convert.ToDouble(prop.Value);

            if (endTime < 1e-300)
            {
                string msg = LSDynaSolverExtension.ID_PseudoEndTimeNull;
                // Each cast in this chain can fail; logging is then skipped, but the method still
                // returns false.
                Melmedex.ACT.Core.Extension extension = entity.Extension as Melmedex.ACT.Core.Extension;
                if (extension != null)
                {
                    MechanicalExtensionAPI extensionApi = extension.ExtensionAPI as MechanicalExtensionAPI;
                    if (extensionApi != null)
                    {
                        MechanicalApplication mechApp = extensionApi.Application as MechanicalApplication;
                        if (mechApp != null) mechApp.LogError(msg);
                    }
                }
                return false;
            }
            return true;
        }
    }
}
