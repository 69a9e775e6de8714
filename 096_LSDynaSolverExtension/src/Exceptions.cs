/*
 * Exception types for keyword formatting, material, contact and link failures met while writing
 * LS-DYNA input. Each type builds its text once in a constructor and returns it from an overridden
 * Message, so the base Exception message is never used.
 */
using System;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.EngineeringData.Material;
using MechanicalTools;
using System.Linq;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mesh;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// KeyWord Format Exception
    /// </summary>
    public class KeyWordFormatException : Exception
    {
        readonly string _message;
        readonly object _obj;
        /// <summary>
        /// The message joins the keyword-formatting identifier, the keyword's first name and the
        /// offending field, for example identifier: NAME ,Field :value; First() throws if the
        /// keyword has no names.
        /// </summary>
        public KeyWordFormatException(IKeyWord keyword, object obj)
        {
            _obj = obj;
            string id = ID_KeyWordFormattingError;
            _message = id + @": " + keyword.Names.First() + @" ,Field :" + _obj;
        }
        /// <summary>
        /// Used when no keyword is at hand, so only the field-formatting identifier and the field
        /// appear.
        /// </summary>
        public KeyWordFormatException(object obj)
        {
            _obj = obj;
            string id = ID_FieldFormattingError;
            _message = id + @" :" + _obj;
        }
        public override string Message => _message;
    }

    /// <summary>
    /// LS-DYNA Material exception
    /// </summary>
    public class MaterialException : Exception
    {
        readonly string _message;
        public MaterialException(IMaterial material)
        {
            // The identifier is joined to the material name with no separator, unlike the
            // description overload, which puts a colon and a space between them.
            string id = ID_LoadMaterialError;
            _message = id + material.NameInSource;
        }
        public MaterialException(IMaterial material, string description)
        {
            _message = string.Concat(description, ": ", material.NameInSource);
        }
        public override string Message => _message;
    }

    /// <summary>
    /// LS-DYNA contact exception
    /// </summary>
    public class ContactException : Exception
    {
        readonly string _message;
        public ContactException(IDualScopedContactDataObject contact)
        {
            // The identifier is joined directly to the contact name, as in the material exception.
            string id = IDLoadContactError;
            _message = id + contact.Name;
        }
        public ContactException(IDualScopedContactDataObject contact, string description)
        {
             _message = string.Concat(description, ": ", contact.Name);
        }
        /// <summary>
        /// Single-scoped contacts only have a described message; there is no identifier-only
        /// overload for them.
        /// </summary>
        public ContactException(ISingleScopedContactDataObject contact, string description)
        {
            _message = string.Concat(description, ": ", contact.Name);
        }
        public override string Message => _message;
    }

    /// <summary>
    /// LS-DYNA link exception
    /// </summary>
    public class LinkException : Exception
    {
        readonly string _message;
        public LinkException(string description)
        {
             _message = description;
        }
        public override string Message => _message;
    }
}
