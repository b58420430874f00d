namespace Tormera.Data
{
    /// <summary>
    /// A named parameter of a query, e.g. new QueryParameter("key", 42) for ":key".
    /// </summary>
    public class QueryParameter
    {
        public QueryParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
