using Melviren.TabularData;
using System;

namespace Melmedex.EngineeringData.Core
{
    using Melviren.ComponentSystem;
    using Melviren.TabularData;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Static helpers that build qualifier collections from iterators, encoded strings or
    /// dictionaries, and keep the Definition and Behavior entries in place.
    /// </summary>
    public static class QualifierCollHelper
    {
        public const string QUALCOLLBLANK = "";
        public const string BEHAVIOR = "Behavior";
        public const string DEFINITION_METHOD = "Definition";

        public static IQualifierColl CreateQualifierColl(IQualifierIter QualifierIter)
        {
            // Each qualifier is copied into a new collection, and the iterator is consumed forward
            // from its current position. A null iterator gives an empty collection.
            var pColl = new QualifierCollClass();
            if (QualifierIter != null)
            {
                while (QualifierIter.MoveNext())
                {
                    var pQual = pColl.AddNew();
                    (pQual as QualifierClass).Name = QualifierIter.Current.Name;
                    (pQual as QualifierClass).Qualification = QualifierIter.Current.Qualification;
                    foreach (string qualOption in QualifierIter.Current.QualificationOptions)
                    {
                        pQual.QualificationOptions.Add(qualOption);
                    }
                }
            }
            return pColl;
        }

        public static IQualifierColl CreateQualifierColl(string definitionMethod,
                                                         string behavior,
                                                         string QualifierCollString)
        {
            // The parsed collection gets Definition and Behavior added when they are missing, so
            // the GetByName lookups below always find them and the casts do not see null.
            QualifierCollClass pColl
                = CreateQualifierColl(QualifierCollString) as QualifierCollClass;

            AddEmptyDefinitionBehavior(ref pColl);

            QualifierClass pDef = (pColl.GetByName(DEFINITION_METHOD)) as QualifierClass;
            // Null arguments are stored as empty strings, so both qualifiers are always present
            // but may be blank.
            pDef.Qualification = (definitionMethod == null) ? string.Empty : definitionMethod;

            QualifierClass pBeh = (pColl.GetByName(BEHAVIOR)) as QualifierClass;
            pBeh.Qualification = (behavior == null) ? string.Empty : behavior;

            return pColl;
        }

        public static IQualifierColl CreateQualifierCollWithOptions(string QualifierCollString)
        {
            IQualifierColl pColl = CreateQualifierColl(QualifierCollString);
            foreach (QualifierClass qle in pColl)
            {
                // A comma-separated Qualification is split. The first entry becomes the
                // Qualification and every entry, including the first, becomes an option. For
                // example, "A,B,C" gives Qualification "A" and options A, B, C. A single or empty
                // value is left as it is.
                var QMWOptions = qle.Qualification.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (QMWOptions.Length > 1)
                {
                    qle.Qualification = QMWOptions[0];
                    foreach (string qualOption in QMWOptions)
                        qle.QualificationOptions.Add(qualOption);
                }
            }
            return pColl;
        }
        public static IQualifierColl CreateQualifierColl(string QualifierCollString)
        {
            QualifierCollClass pColl = new QualifierCollClass();
            if (QualifierCollString != null) //null is default
            {
                // The format is qualifiers separated by "$$", each written as
                // name::qualification::options, with options separated by ",,". Every part is
                // passed through Util.Separator.DecodeString. Empty parts are dropped by
                // RemoveEmptyEntries, so the position of each part depends only on the parts that
                // are not empty.
                foreach (string QualifierString in QualifierCollString.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    QualifierClass pQualifier = new QualifierClass();
                    string[] QualifierParts = QualifierString.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                    pQualifier.Name = Util.Separator.DecodeString(QualifierParts[0]);
                    if (QualifierParts.Length > 1)
                        pQualifier.Qualification = Util.Separator.DecodeString(QualifierParts[1]);
                    // Options are read only when there are exactly three parts. With four or more
                    // parts, no options are added.
                    if (QualifierParts.Length == 3)
                    {
                        foreach (string QualifierOption in QualifierParts[2].Split(new string[] { ",," }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            pQualifier.QualificationOptions.Add(Util.Separator.DecodeString(QualifierOption));
                        }
                    }
                    pColl.Add(pQualifier);
                }
            }
            return pColl;
        }

        public static IQualifierColl CreateQualifierColl(string DefinitionMethod, string Behavior)
        {
           IQualifierColl pColl = CreateQualifierColl(DefinitionMethod, Behavior, null);
           if (pColl.Count == 0)
              return null;
           return pColl;
        }

        public static IQualifierColl CreateQualifierColl(IDictionary<string, string> qualifierKeyValuePair, bool addEmptyDefinitionBehavior = true)
        {
            QualifierCollClass pColl = new QualifierCollClass();
            if (qualifierKeyValuePair == null)
                return pColl;

            // Definition and Behavior are added before the dictionary is applied, so dictionary
            // entries with those names overwrite the blanks instead of adding duplicates.
            if (addEmptyDefinitionBehavior)
                AddEmptyDefinitionBehavior(ref pColl);

            foreach (KeyValuePair<string, string> kvPair in qualifierKeyValuePair)
            {
                // An existing name only has its Qualification updated, so each name appears once
                // in the result.
                QualifierClass pQual = pColl.GetByName(kvPair.Key) as QualifierClass;
                if (pQual == null)
                {
                    QualifierClass pNew = new QualifierClass
                    {
                        Name = kvPair.Key,
                        Qualification = kvPair.Value
                    };
                    pColl.Add(pNew);
                }
                else
                    pQual.Qualification = kvPair.Value;
            }
            return pColl;
        }

        /// <summary>
        /// Migrates the qualifierColl to the new naming convention where Definition & Behavior have the name as key instead of a value.
        /// Previously: 
        ///     definition = [Direct, Reverse, Empirical...]
        ///     behavior = [Volumetric, Standard..]
        /// Changed to new structure:
        ///     Definition = Reverse
        ///     Behavior = Standard
        /// This also accounts for the cases when target/test is Definition or Behavior.
        /// </summary>
        /// <param name="qualifierColl">The state of data that holds the current interpretation of definition behvior.</param>
        /// <param name="migrateFromKeyToValue">The key-val pairs that require to be changed from the current format to the migrated one. This Dictionary is an a ctive cache that hold needed migrations and previous qualifier collections (Can be found in Qualifier Manager).</param>
        /// <returns></returns>
        public static Dictionary<string, string> MigrateQualifiers(Dictionary<string, string> qualifierColl, Dictionary<string, string> migrateFromKeyToValue)
        {
            // A null qualifierColl always gives null. A null migration map copies every key
            // unchanged.
            if (qualifierColl == null && migrateFromKeyToValue == null)
                return null;

            if (qualifierColl == null)
                return null;

            Dictionary<string, string> pDict = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kvPair in qualifierColl)
            {
                // Keys are written through the indexer. When a renamed key equals another key in
                // the result, the entry enumerated later wins.
                if (migrateFromKeyToValue != null && migrateFromKeyToValue.ContainsKey(kvPair.Key))
                    pDict[migrateFromKeyToValue[kvPair.Key]] = kvPair.Value;
                else
                    pDict[kvPair.Key] = kvPair.Value;
            }
            return pDict;
        }

        /// <summary>
        /// Migrates the qualifierColl to the new naming convention where Definition & Behavior have the name as key instead of a value.
        /// Previously: 
        ///     definition = [Direct, Reverse, Empirical...]
        ///     behavior = [Volumetric, Standard..]
        /// Changed to new structure:
        ///     Definition = Reverse
        ///     Behavior = Standard
        /// This also accounts for the cases when target/test is Definition or Behavior.
        /// </summary>
        /// <param name="qualifierColl">The state of data that holds the current interpretation of definition behvior.</param>
        /// <param name="migrateFromKeyToValue">The key-val pairs that require to be changed from the current format to the migrated one. This Dictionary is an a ctive cache that hold needed migrations and previous qualifier collections (Can be found in Qualifier Manager).</param>
        /// <returns></returns>
        public static int MigrateQualifiers(IQualifierColl qualifierColl, Dictionary<string, string> migrateFromKeyToValue)
        {
            int count = 0;
            if (qualifierColl == null || migrateFromKeyToValue == null)
                return count;

            // Removals are collected and applied after the loop, so the collection is not changed
            // while it is being enumerated.
            List<IQualifier> toRemove = new List<IQualifier>();
            foreach (IQualifier pquall in qualifierColl)
            {
                foreach (var actPair in migrateFromKeyToValue)
                {
                    // After a rename, the remaining pairs are compared against the new Name.
                    // Chained pairs such as A to B and B to C can therefore both apply, depending
                    // on dictionary order. The count includes each rename.
                    if (pquall.Name == actPair.Key)
                    {
                        //if the new key is empty, that means the current keys should be removed!
                        if (string.IsNullOrEmpty(actPair.Value)) 
                            toRemove.Add(pquall);
                        else
                        {
                            (pquall as QualifierClass).Name = actPair.Value;
                            count++;
                        }
                    }
                }
            }
            foreach (var pqRemove in toRemove)
                qualifierColl.Remove(pqRemove);

            return count;
        }

        public static Dictionary<string, string> ActiveQualifierColl(IQualifierIter QualifierIter)
        {
            Dictionary<string, string> pDict = new Dictionary<string, string>();
            if (QualifierIter != null)
            {
                while (QualifierIter.MoveNext())
                {
                    // When a name occurs twice, the later qualification wins.
                    pDict[QualifierIter.Current.Name] = QualifierIter.Current.Qualification;
                }
            }
            return pDict;
        }

        /// <summary>
        /// A missing Definition is inserted at position 0 and a missing Behavior at position 1, so
        /// added entries lead the collection. The reference itself is never reassigned. A null
        /// collection throws ArgumentException.
        /// </summary>
        public static void AddEmptyDefinitionBehavior(ref QualifierCollClass qualifierColl)
        {
            var pColl = qualifierColl;
            if (pColl == null)
                throw new ArgumentException("Called outside of expectations.");

            var pDef = pColl.GetByName(DEFINITION_METHOD);
            if (pDef == null)
            {
                pDef = new QualifierClass
                {
                    Name = DEFINITION_METHOD,
                };
                pColl.Add(0, pDef);
            }


            var pBehv = pColl.GetByName(BEHAVIOR);
            if (pBehv == null)
            {
                pBehv = new QualifierClass
                {
                    Name = BEHAVIOR,
                };
                pColl.Add(1, pBehv);
            }
        }

        /// <summary>
        /// Existing values are kept, and only missing keys get an empty string. A null dictionary
        /// throws.
        /// </summary>
        public static void AddEmptyDefinitionBehaviorDict(ref Dictionary<string, string> qualifierColl)
        {
            if (!qualifierColl.ContainsKey(DEFINITION_METHOD))
            {
                qualifierColl.Add(DEFINITION_METHOD, string.Empty);
            }

            if (!qualifierColl.ContainsKey(BEHAVIOR))
            {
                qualifierColl.Add(BEHAVIOR, string.Empty);
            }
        }

        /// <summary>
        /// Definition and Behavior are removed only when their qualification is null or empty.
        /// Other blank qualifiers stay. Anything other than QualifierCollClass throws
        /// ArgumentException.
        /// </summary>
        public static void RemoveEmptyDefinitionBehavior(this IQualifierColl qualifierColl)
        {
            var pColl = qualifierColl as QualifierCollClass;
            if (pColl == null)
                throw new ArgumentException("Called outside of expectations.");

            var pDef = pColl.GetByName(DEFINITION_METHOD);
            if (pDef != null && string.IsNullOrEmpty(pDef.Qualification))
                pColl.Remove(pDef);

            var pBehv = pColl.GetByName(BEHAVIOR);
            if (pBehv != null && string.IsNullOrEmpty(pBehv.Qualification))
                pColl.Remove(pBehv);
        }
        /// <summary>
        /// Returns true for a null or empty string, or when every qualifier has a blank
        /// qualification. Names without values do not count.
        /// </summary>
        public static bool IsQualifierCollNullOrEmpty(string qualifierCollString)
        {
            var qc = QualifierCollHelper.CreateQualifierColl(qualifierCollString);
            foreach(IQualifier q in qc)
            {
                if (!string.IsNullOrEmpty(q.Qualification))
                    return false;
            }
            return true;
        }
    }


}
