using System.Collections;
using System.Collections.Generic;

namespace DataLayer
{
    /// <summary>
    /// Values of the parameters of a procedure that is run once for each row.
    /// </summary>
    public class ParameterValue
    {
        internal readonly int Count;
        internal readonly List<KeyValuePair<string, IList>> Values = new List<KeyValuePair<string, IList>>();

        public ParameterValue(int count)
        {
            Count = count;
        }

        public void AddParamWithValues<T>(string name, List<T> values)
        {
            Values.Add(new KeyValuePair<string, IList>(name, values));
        }
    }
}
