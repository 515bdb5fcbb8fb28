/*
 * Bundles a name, a value string and a Regex, with two Set overloads that fill all three fields at
 * once.
 */
using System.Text.RegularExpressions;
namespace XX
{
    public struct CsvVariableItem
    {
        public void Set(string _name, string _val, Regex _Reg)
        {
            this.name = _name;
            this.val = _val;
            this.Reg = _Reg;
        }

        /// <summary>
        /// The Regex reference is copied, so both items share one Regex object.
        /// </summary>
        public void Set(CsvVariableItem Ci)
        {
            this.name = Ci.name;
            this.val = Ci.val;
            this.Reg = Ci.Reg;
        }
        
            public string name;

        public string val;

        public Regex Reg;
    }
}
