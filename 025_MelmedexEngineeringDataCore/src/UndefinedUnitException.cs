/*
 * Defines an exception type derived from Exception whose three constructors pass their arguments
 * unchanged to the matching base constructors.
 */
using System;

namespace Melmedex.EngineeringData.Core
{
    public class UndefinedUnitException : Exception
    {
        public UndefinedUnitException()
            :   base()
        {    
        }
        
        public UndefinedUnitException(string message)
            : base(message)
        {            
        }

        /// <summary>
        /// The base class keeps innerException as InnerException, so the causing failure stays
        /// available to whoever catches this.
        /// </summary>
        public UndefinedUnitException(string message, Exception innerException)
            : base(message, innerException)
        {              
        }                
    } 
}
