/*
 * Holds one named value together with its SqlDbType; the constructor sets all three, and each
 * stays writable afterwards.
 */
using System.Data;

namespace CaldeZo.Classes
{
    public class Parameter
    {
        public Parameter(string name, object value, SqlDbType type)
        {
            this.Name = name;
            this.Value = value;
            this.Type = type;
        }

        public string Name { get; set; }
        public object Value { get; set; }
        public SqlDbType Type { get; set; }
    }
}
