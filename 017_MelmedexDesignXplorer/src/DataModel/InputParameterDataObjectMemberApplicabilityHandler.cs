/*
 * Builds the list of member names returned for an input parameter. It starts from the names
 * DXParameterDataObject gives and adds more based on the state dictionary. Type and Nature are
 * always added. A disabled parameter adds only ConstantValue, while an enabled one adds names by
 * simulation type, distribution type and nature. For control variables it also binds the parameter
 * through the query context under a container read lock to check IsParameterForRomBuilder. Names
 * are returned in the order they were added, with no duplicate check.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using System.Collections.Generic;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.ParameterManager;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The specialized class to dynamically determine whether the InputParameterDataObject members are applicable
    /// </summary>
    public static class InputParameterDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Determines which members of the InputParameterDataObject are applicable
        /// </summary>
        /// <param name="typeSpec">The InputParameterDataObject's type spec</param>
        /// <param name="obj">The input parameter data object</param>
        /// <param name="data">The state of the input parameter data object</param>
        /// <param name="context">The query context</param>
        /// <returns>List of the disabled data specs from the InputParameterDataObject type spec</returns>
        public static string[] GetApplicableMembers( TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context )
        {
            // The base list is extended in place, so every name added below follows the base
            // names.
            List<string> ret = DXParameterDataObject.GetApplicableMembers( typeSpec, obj, data, context );

            bool enableDevTypeInfo = ApplicationConfiguration.DefaultConfiguration.EnableDevelopmentFunctionality;

            ret.Add( "Type" );
            ret.Add( "Nature" );

            // The unboxing casts on data need each key read on the path taken to be present with a
            // value of the cast type. A missing key throws KeyNotFoundException and a wrong type
            // throws InvalidCastException. When Enabled is false, nothing beyond ConstantValue is
            // added.
            if( !( bool )data[ "Enabled" ] )
            {
                ret.Add( "ConstantValue" );
            }
            else
            {
                enumSimulationType type = ( enumSimulationType )data[ "Type" ];

                if( type == enumSimulationType.RandomVariable )
                {
                    ret.Add( "DistributionType" );
                    ret.Add( "DistributionLowerBound" );
                    ret.Add( "DistributionUpperBound" );

                    enumDistributionType distributionType = ( enumDistributionType )data[ "DistributionType" ];

                    // Exponential and Lognormal03 add only Attribute1, and the other five cases
                    // add Attribute1 and Attribute2. A distribution type with no case adds no
                    // Attribute name.
                    switch( distributionType )
                    {
                        case enumDistributionType.Beta:
                        {
                            ret.Add( "Attribute1" );
                            ret.Add( "Attribute2" );
                            break;
                        }

                        case enumDistributionType.Exponential:
                        {
                            ret.Add( "Attribute1" );
                            break;
                        }

                        case enumDistributionType.Gamma:
                        {
                            ret.Add( "Attribute1" );
                            ret.Add( "Attribute2" );
                            break;
                        }

                        case enumDistributionType.LogNormal:
                        {
                            ret.Add( "Attribute1" );
                            ret.Add( "Attribute2" );
                            break;
                        }

                        case enumDistributionType.Lognormal03:
                        {
                            ret.Add( "Attribute1" );
                            break;
                        }

                        case enumDistributionType.Normal:
                        {
                            ret.Add( "Attribute1" );
                            ret.Add( "Attribute2" );
                            break;
                        }

                        case enumDistributionType.Weibull:
                        {
                            ret.Add( "Attribute1" );
                            ret.Add( "Attribute2" );
                            break;
                        }
                    }

                    // Gamma skips Mean and StandardDeviation, and Normal skips Skewness and
                    // Kurtosis. For example, Normal yields Attribute1, Attribute2, Mean and
                    // StandardDeviation, while Exponential yields Attribute1 plus all four moment
                    // names.
                    if( distributionType != enumDistributionType.Gamma )
                    {
                        ret.Add( "Mean" );
                        ret.Add( "StandardDeviation" );
                    }

                    if( distributionType != enumDistributionType.Normal )
                    {
                        ret.Add( "Skewness" );
                        ret.Add( "Kurtosis" );
                    }
                }

                // Runs for every enabled parameter, not only random variables, so any non-Discrete
                // nature adds LowerBound and UpperBound.
                ParameterNature nature = ( ParameterNature )data[ "Nature" ];

                if( nature != ParameterNature.Discrete )
                {
                    ret.Add( "LowerBound" );
                    ret.Add( "UpperBound" );
                }

                if( type == enumSimulationType.ControlVariable )
                {
                    // A direct cast, so obj must be a DataReference or null. With null, or when
                    // TryBind returns null, isSVCparameter stays false; with null obj,
                    // UseManufacturableValues is not added either.
                    DataReference obReference = (DataReference)obj;

                    bool isSVCparameter = false;
                    if ( obReference != null )
                    {
                        InputParameterDataObject inpDataObj;
                        using ( context.ContainerReadLock(obReference.Container) )
                        {
                            inpDataObj = context.Project.TryBind<InputParameterDataObject>(obReference);
                        }
                        isSVCparameter = inpDataObj != null && inpDataObj.IsParameterForRomBuilder(context);
                    }

                    //Enable flag for Use Manufacturable Values property
                    // The Use MV property is hidden for CP's and SVC parameters - DXI-3434
                    if ( nature != ParameterNature.Discrete && obReference != null && obReference.Container.Type != "Melmedex.DesignXplorer.Commands.Addin:Correlation" && !isSVCparameter )
                    {
                        ret.Add( "UseManufacturableValues" );
                    }

                    // Read even when UseManufacturableValues was not added above, so the key must
                    // still be in data. NumberOfLevels is added for Discrete nature, or for
                    // Continuous with the flag true. For example, Continuous with false adds
                    // nothing here.
                    bool useMV = (bool)data["UseManufacturableValues"];

                    //Enable flag for Number of levels property
                    if ((nature == ParameterNature.Continuous && useMV != false) || nature == ParameterNature.Discrete)
                    {
                        ret.Add("NumberOfLevels");
                    }
                }
            }

            return ret.ToArray();
        }
    }
}
