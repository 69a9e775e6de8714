/*
 * Collects command-line arguments as preformatted strings, one per option together with its
 * optional value. ToString joins them with single spaces for ProcessStartInfo.Arguments.
 * CUEAppRunner merges a caller's list with the app's run-mode list through the list overload of
 * addArg. getArg finds an option's value again by prefix.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Melmedex.CFX.Foundation.Utils
{
    public class CUEAppArgList
    {
        List<string> m_arguments;

        public CUEAppArgList()
        {
            m_arguments = new List<string>();
        }

        public void addArg(string p_arg)
        {
            this.addArg(p_arg, "");
        }

        public void addArg(string p_arg, string p_value)
        {
            this.addArg(p_arg, p_value, false);
        }

        public void addArg(string p_arg, string p_value, bool p_addQuotes)
        {
            // A blank or whitespace-only option name throws. Example: addArg(" -out ", " a b ",
            // true) stores -out "a b", and an empty value stores just -out.
            if (p_arg.Trim().Length > 0)
            {
                StringBuilder st = new StringBuilder();
                st.Append(p_arg.Trim());
                if (p_value.Trim().Length > 0)
                {
                    st.Append(" ");
                    if (p_addQuotes)
                    {
                        st.Append("\"");
                    }
                    st.Append(p_value.Trim());
                    if (p_addQuotes)
                    {
                        st.Append("\"");
                    }
                }

                m_arguments.Add(st.ToString());
            }
            else
            {
                throw new System.Exception("Attempted to add an invalid argument to argument list.");
            }
        }

        public void addArg(CUEAppArgList p_args)
        {
            foreach (string arg in p_args.m_arguments)
            {
                m_arguments.Add(arg);
            }
        }

        public override string ToString()
        {
            StringBuilder st = new StringBuilder();
            foreach (string arg in m_arguments)
            {
                if (st.Length > 0) st.Append(" ");
                st.Append(arg);
            }
            return st.ToString();
        }

        internal string getArg(string p_arg)
        {
            string fulllArg = p_arg.Trim();
            foreach (string arg in m_arguments)
            {
                // Example: with -out "a b" stored, getArg("-out") returns "a b" including the
                // quotes. An entry -outfile x starts with -out but has no space after it, so the
                // search moves on. An exact match returns an empty string, and so does no match.
                if (arg.StartsWith(fulllArg))
                {
                    if (arg.Trim().Length > fulllArg.Length)
                    {
                        if (arg[fulllArg.Length] == ' ')
                            return arg.Substring(fulllArg.Length).Trim();
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            return "";
        }
    }
}
