/*
 * A condition whose value mirrors another license condition, looked up by name from the license
 * manager. The referenced condition is resolved on first use and subscribed to, so its
 * ValueChanged events are raised again from this object. Setting Name drops and unsubscribes the
 * current reference, so the next access resolves the new name. Value cannot be set.
 */
using System;
using System.Linq.Expressions;
using Tormera.Common.Conditions;

namespace Tormera.Common.Licensing
{
    internal class LicenseReferenceCondition : ICondition
    {
        private readonly ILicenseManager _licenseManager;
        private string _name;
        private ICondition _referencedCondition;

        public event EventHandler? ValueChanged;

        public LicenseReferenceCondition(ILicenseManager licenseManager)
        {
            ValidateParameter.IsNotNull(() => licenseManager);
            _licenseManager = licenseManager!;
        }

        public bool Value
        {
            get { return ReferencedCondition.Value; }
            set { throw new NotSupportedException(); }
        }

        private void PropagateChangeEvent(object sender, EventArgs e)
        {
            ValueChanged.Raise(sender, e, true);
        }

        public string Name
        {
            private get { return _name; }
            set
            {
                if (ReferencedCondition != null)
                {
                    // Goes through the private setter, so the old condition is unsubscribed and
                    // stops raising events through this object.
                    ReferencedCondition = null;
                }
                _name = value;
            }
        }

        internal ICondition? ReferencedCondition
        {
            get
            {
                // A null result from the manager is not cached, so every access tries the lookup
                // again until it succeeds.
                if (_referencedCondition == null && !string.IsNullOrEmpty(Name))
                {
                    _referencedCondition = _licenseManager.GetLicenseCondition(Name);
                    if (_referencedCondition != null)
                    {
                        _referencedCondition.ValueChanged += PropagateChangeEvent;
                    }
                }
                return _referencedCondition;
            }
            private set
            {
                if (_referencedCondition != null)
                {
                    _referencedCondition.ValueChanged -= PropagateChangeEvent;
                }
                _referencedCondition = value;
            }
        }
    }
}
