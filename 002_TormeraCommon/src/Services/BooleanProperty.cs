using System;
using System.Globalization;

namespace Tormera.Common.Services
{
    /// <summary>
    /// Boolean property, held as "True"/"False" in the store; the private constructor is kept for
    /// NHibernate materialization.
    /// </summary>
    public class BooleanProperty : PropertyBase<bool>
    {
        private BooleanProperty()
        { }

        public BooleanProperty(string key, bool value)
            : base(key, value)
        { }

        public override string ValueAsString { get { return Value.ToString(CultureInfo.InvariantCulture); } set { Value = bool.Parse(value); } }
        public override object ValueAsObject { get { return Value; } set { Value = Convert.ToBoolean(value, CultureInfo.InvariantCulture); } }
    }
}
