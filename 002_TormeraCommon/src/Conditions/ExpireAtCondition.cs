/*
 * A condition that is true until a fixed UTC expiry time. It checks the expiry once against the
 * system clock at construction, then again on every five-second tick from ITimeUpdate. It sets the
 * SimpleCondition value so that ValueChanged fires only when expiry flips it. It can also validate
 * itself, reporting a LicenseExpired failure once expired.
 */
using System;
using System.IO;
using System.Reflection;

namespace Tormera.Common.Conditions
{
    public class ExpireAtCondition : SimpleCondition, ICanValidate
    {
        private readonly ITimeUpdate _update;

        public ExpireAtCondition(ITimeUpdate update, DateTime expireAtUtc): base(false)
        {
            _update = update;
            Expires = expireAtUtc;
            // The base starts false, so a not-yet-expired condition raises ValueChanged here,
            // before any subscriber can attach.
            CheckExpiration(DateTime.UtcNow);
            // Later checks use the tick's UpdatedTime rather than the system clock.
            _update.FiveSeconds += ReverifyExpiration;
        }

        public DateTime Expires { get; private set; }

        private void ReverifyExpiration(object sender, TimeUpdateEventArgs e)
        {
            CheckExpiration(e.UpdatedTime);
        }

        private void CheckExpiration(DateTime valueToTest)
        {
            Value = Expires > valueToTest;
        }

        public static ExpireAtCondition CalculateUsingAssembly(Assembly assembly, TimeSpan duration)
        {
            return new ExpireAtCondition(ObjectFactory.TryGetInstance<ITimeUpdate>(), CalculateExpirationBasedOnAssembly(assembly, duration));
        }

        private static DateTime CalculateExpirationBasedOnAssembly(Assembly assembly, TimeSpan duration)
        {
            var expires = DateTime.MinValue;
            // The expiry is the assembly file's UTC creation time plus duration. An empty Location
            // leaves MinValue, so the condition is expired from the start.
            if (!string.IsNullOrEmpty(assembly.Location))
            {
                var fileInfo = new FileInfo(assembly.Location);
                expires = fileInfo.CreationTimeUtc.Add(duration);
            }
            return expires;
        }

        public bool PerformValidation(ValidationFailureHandler failureHandler, IContext validationContext)
        {
            // Reports a single error-severity failure to the handler when expired, and returns the
            // same Value it checked.
            if (!Value)
            {
                failureHandler.Invoke(this, new ValidationFailure("LicenseExpired", "This time-limited license is no longer valid.", ValidationFailureSeverity.Error));
            }
            return Value;
        }
    }
}
