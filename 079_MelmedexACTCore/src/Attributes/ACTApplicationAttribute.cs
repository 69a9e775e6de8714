/*
 * Marks a class, at most once, with a name string supplied through the constructor.
 */
using System;

namespace Melmedex.ACT.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ACTApplicationAttribute : Attribute
    {
        public ACTApplicationAttribute(string name)
        {
            Name = name;
        }
        /// <summary>
        /// The constructor stores its argument unchecked, so a null name stays null.
        /// </summary>
        public string Name { get; private set; }
    }
} 
