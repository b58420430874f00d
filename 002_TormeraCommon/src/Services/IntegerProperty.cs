using System;
using System.Globalization;

namespace Tormera.Common.Services
{
    /// <summary>
    /// Integer property, held as invariant text in the store; the private constructor is kept for
    /// NHibernate materialization.
    /// </summary>
    public class IntegerProperty : PropertyBase<int>
    {
        private IntegerProperty()
        { }

        public IntegerProperty(string key, int value)
            : base(key, value)
        { }

        public override string ValueAsString { get { return Value.ToString(CultureInfo.InvariantCulture); } set { Value = int.Parse(value, CultureInfo.InvariantCulture); } }
        public override object ValueAsObject { get { return Value; } set { Value = Convert.ToInt32(value, CultureInfo.InvariantCulture); } }
    }
}
