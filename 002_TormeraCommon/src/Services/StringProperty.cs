/*
 * Property holding a string value. ValueAsObject stores the ToString text of any object it is
 * given, so 5 becomes "5", and null stays null.
 */
namespace Tormera.Common.Services
{
    public class StringProperty : PropertyBase<string>
    {
        private StringProperty()
        { }

        public StringProperty(string key, string value)
            : base(key, value)
        { }

        public override string ValueAsString { get { return Value; } set { Value = value; } }
        public override object ValueAsObject { get { return Value; } set { Value = value != null ? value.ToString() : null; } }
    }
}
