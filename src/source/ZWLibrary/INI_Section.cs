/*
 * Stores one INI section as an ordered list of parameter/value pairs, keeping the section name
 * itself as the first pair under a reserved label. Lookups return the first pair with a matching
 * parameter, and two sections are equal when their names match.
 */
using System;
using System.Collections.Generic;

namespace ZWLibrary
{
    public class INI_Section
    {
        const string NAME_LABEL = "__NAME";

        private List<Tuple<string, string>> _val;

        public INI_Section(string name)
        {
            _val = new List<Tuple<string, string>>();
            // The name is an ordinary pair, so Length counts it: a section holding one parameter
            // has Length 2.
            Add(NAME_LABEL, name);
        }

        /// <summary>
        /// There is no duplicate check; a later Add of an existing parameter is hidden, because Get
        /// returns the first match.
        /// </summary>
        public void Add(string param, string val)
        {
            _val.Add(new Tuple<string, string>(param, val));
        }

        public string Name { get { return Get(NAME_LABEL); } }

        internal string Get(string param)
        {
            foreach (Tuple<string, string> t in _val)
            {
                if (param.Equals(t.Item1))
                {
                    return t.Item2;
                }
            }
            // Missing parameters read as an empty string.
            return "";
        }

        public int Length { get { return _val.Count; } }

        internal void Set(string paramName, string val)
        {
            int index = _val.FindIndex(
                t => t.Item1.Equals(paramName));
            if (index < 0)
            {
                Add(paramName, val);
                return;
            }
            _val[index] =
                new Tuple<string, string>(paramName, val);
        }

        public override bool Equals(object obj)
        {
            // If parameter is null or of another type return false.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            INI_Section p = (INI_Section)obj;
            // Only names are compared; parameter values play no part in equality.
            if (Name.Equals(p.Name))
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

}
