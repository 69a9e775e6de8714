/*
 * Serializable editor state stored inside each project package. It holds a list of JournalCode
 * objects keyed by function name through their Tag, and a list of product context strings.
 * AddOrSetJournal keeps one journal per function name, and Cleanup drops journals whose function
 * the code modifier no longer reports.
 */
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.AppBuilder.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.AppBuilder
{
    [Serializable]
    public class IDESave
    {
        /// <summary>
        /// readonly fixes only the reference; the list contents still change.
        /// </summary>
        public readonly List<JournalCode> Journals;
        public List<string> Products;

        public IDESave()
        {
            Journals = new List<JournalCode>();
            Products = new List<string>();
        }

        public JournalCode GetJournal(string functionname)
        {
            // Tag is cast to string, so a journal whose Tag is not a string throws
            // InvalidCastException.
            return Journals.FirstOrDefault(j=>(string)j.Tag == functionname);
        }

        /// <summary>
        /// Removes any earlier journal for the name, appends the new one at the end and stamps the
        /// name on its Tag.
        /// </summary>
        public void AddOrSetJournal(string functionname, JournalCode journal)
        {
            var oldJournal = GetJournal(functionname);
            if (oldJournal != null)
            {
                Journals.Remove(oldJournal);
            }
            journal.Tag = functionname;

            Journals.Add(journal);
        }

        public void Cleanup(ExtensionCodeModifier codeModifier)
        {
            var i = 0;
            // The index advances only when nothing is removed, because RemoveAt shifts the next
            // journal into position i.
            while(i < Journals.Count)
            {
                var name = (string) Journals[i].Tag;
                if (codeModifier.GetFunction(name) == null)
                {
                    // The function doesn't exist anymore, remove its journal.
                    Journals.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }
        }

        public void RemoveJournal(string functionName)
        {
            Journals.RemoveAll(j=>(string)j.Tag == functionName);
        }

        public void AddProduct(ProductEnum product)
        {
            var productXml = ProductUtils.EnumToXmlContext(product);
            if (!Products.Contains(productXml))
            {
                Products.Add(productXml);
            }
        }

        /// <summary>
        /// Removes both the XML-context form and the enum's ToString form, so an entry stored in
        /// either form is dropped; List.Remove deletes only the first occurrence of each.
        /// </summary>
        public void RemoveProduct(ProductEnum product)
        {
            var productXml = ProductUtils.EnumToXmlContext(product);
            Products.Remove(productXml);

            var enumname = product.ToString();
            Products.Remove(enumname);
        }
    }
}
