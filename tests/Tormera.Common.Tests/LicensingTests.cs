/*
 * Tests licence handling without a signed licence. A LicenseManager is built from raw licence
 * text, and conditions are built from XML through the container's IConditionFactory; the facts
 * then check condition values, validation failures, the licence dialog and startup. Build and
 * FirstFailure are the shared helpers. FakeTimeUpdate and FakeTime let expiry and evaluation be
 * driven without waiting. One fact registers its manager in the shared ObjectFactory container,
 * and that registration stays for later facts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Tormera.Common.Conditions;
using Tormera.Common.Context;
using Tormera.Common.Gui;
using Tormera.Common.Licensing;
using Tormera.Common.Properties;
using Tormera.Common.Registration;
using Tormera.Common.Services;
using Tormera.Core;
using Xunit;

namespace Tormera.Common.Tests
{
    // No test makes a signed licence: the licensed path is tried behind the signature check,
    // through the conditions, factories and LicenseDocument.PopulateLicenseDetails directly.
    public class LicensingTests
    {
        /// <summary>
        /// The licence element sits inside surrounding mail text and carries a Signature attribute
        /// that does not verify, so the manager must report tampering rather than grant Editor.
        /// </summary>
        private const string UnsignedLicense = "Mail preamble <Tormera.License Signature=\"AAAA\"><Conditions><Editor /></Conditions>"
                                               + "<Properties><String Name=\"Organization\">ACME</String></Properties></Tormera.License> regards";

        /// <summary>
        /// Holds no licence text; later facts add conditions and properties to it by hand.
        /// </summary>
        private static LicenseManager EmptyManager() => new LicenseManager("Test", new FileUtility(null), string.Empty);

        /// <summary>
        /// Parses the fragment and hands its root element, together with the manager, to the
        /// factory. Through the manager, Reference elements and node locks built here can see other
        /// conditions and properties added to it.
        /// </summary>
        private static ICondition Build(string xml, ILicenseManager manager)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return ObjectFactory.Container.GetInstance<IConditionFactory>().CreateConditionFrom(document.DocumentElement, manager);
        }

        /// <summary>
        /// Keeps only the first failure reported, formatted as Id: Message, and gives null when
        /// none is reported.
        /// </summary>
        private static string FirstFailure(ICanValidate target)
        {
            string failure = null;
            target.PerformValidation((s, f) => { failure = failure ?? f.Id + ": " + f.Message; return false; }, null);
            return failure;
        }

        [Fact]
        public void ModuleIsRefusedWithoutLicenseAndWithAnUnsignedLicense()
        {
            Assert.False(EmptyManager().GetLicenseCondition("Editor").Value);

            var manager = new LicenseManager("Test", new FileUtility(null), UnsignedLicense);
            // With a failed signature the named module comes back as a NotFoundCondition, whose
            // value is false.
            Assert.IsType<NotFoundCondition>(manager.GetLicenseCondition("Editor"));
            Assert.False(manager.GetLicenseCondition("Editor").Value);
            Assert.StartsWith("LicenseTampered", FirstFailure(manager));
            // No manager grants Editor, so the lookup is expected to fall back to one whose
            // PartNumber is Dummy.
            Assert.Equal("Dummy", LicenseManagement.GetFirstLicenseManagerWithConditionNamed("Editor").PartNumber);
            // The Broken element is never closed, so the text is not well-formed XML; the
            // constructor must still not throw, and the condition is simply absent.
            Assert.False(new LicenseManager("Test", new FileUtility(null), "<Tormera.License><Broken></Tormera.License>").ConditionExists("Broken"));
        }

        [Fact]
        public void CombinedConditionsAndActionsFollowTheirMembers()
        {
            var simple = new SimpleCondition(true);
            var counter = new CounterNotZeroCondition();
            var predicate = new PredicateCondition<int>(i => i > 2, 1);
            var and = new AndCondition { simple, predicate };
            var or = new OrCondition { counter, predicate };
            var andChanges = 0;
            and.ValueChanged += (s, e) => andChanges++;

            // Trace: the predicate first tests 1 (false). Setting 3 makes it true, so and is true
            // && true and or is false || true; and raises ValueChanged exactly once.
            predicate.EvaluateAgainst = 3;
            Assert.True(and.Value && or.Value);
            Assert.Equal(1, andChanges);

            // The counter is now 1, so or stays true through it while the predicate, testing 0,
            // turns false and makes and false. Decrementing back to 0 leaves or with no true
            // member.
            counter.Increment();
            predicate.EvaluateAgainst = 0;
            Assert.True(or.Value);
            Assert.False(and.Value);
            counter.Decrement();
            Assert.False(or.Value);

            // Once the predicate is removed, and holds only simple (true). RemoveAll reports one
            // member removed, and an empty and is expected to be false.
            Assert.True(and.Remove(predicate));
            Assert.True(and.Value);
            Assert.Equal(1, and.RemoveAll());
            Assert.False(and.Value);

            var log = "";
            // The true branch runs at once and logs T. Turning simple false is expected to run the
            // false branch as well, giving TF.
            new ConditionBasedAction(simple, () => log += "T", () => log += "F").PerformCurrentAction();
            simple.Value = false;
            Assert.Equal("TF", log);
            // simple is false here, so the throwing branch runs and its exception reaches the
            // caller.
            Assert.Throws<InvalidOperationException>(() => new ConditionBasedAction(simple, null, () => throw new InvalidOperationException()).PerformCurrentAction());
        }

        [Fact]
        public void ExpireAtConditionTurnsFalseOnTimeUpdateAndReportsExpiry()
        {
            // The fake can raise only FiveSeconds, so the expiry must be picked up from that
            // event.
            var update = new FakeTimeUpdate();
            var condition = new ExpireAtCondition(update, DateTime.UtcNow.AddDays(1));
            var changed = false;
            condition.ValueChanged += (s, e) => changed = true;
            Assert.True(condition.Value);

            // The expiry is one day ahead; a tick two days ahead passes it.
            update.Raise(DateTime.UtcNow.AddDays(2));

            Assert.False(condition.Value);
            Assert.True(changed);
            Assert.StartsWith("LicenseExpired", FirstFailure(condition));
        }

        [Fact]
        public void ContainerNamedFactoriesBuildConditionsFromLicenseXml()
        {
            var manager = EmptyManager();
            // Editor expires far in the future. Because it is built against the same manager,
            // later fragments can reference it.
            manager.AddLicenseCondition("Editor", Build("<Editor><Expires>2099-12-31</Expires></Editor>", manager));

            // An element with no children is granted.
            Assert.True(Build("<Viewer />", manager).Value);
            Assert.True(manager.GetLicenseCondition("Editor").Value);
            Assert.Equal(new DateTime(2099, 12, 31), manager.GetExpirationForCondition("Editor"));
            // The expiry may be given as an attribute as well as a child element.
            Assert.True(Build("<M Expires=\"2099-12-31\" />", manager).Value);
            Assert.False(Build("<M><Expires>2000-01-01</Expires></M>", manager).Value);
            // Or is granted because Reference to Editor is true, even though its sibling has
            // expired.
            Assert.True(Build("<M><Or><Reference>Editor</Reference><Expires>2000-01-01</Expires></Or></M>", manager).Value);
            // An unknown element makes the And false rather than throwing.
            Assert.False(Build("<M><And><Reference>Editor</Reference><Unknown /></And></M>", manager).Value);
            // Built through the factory, an Evaluation child is expected to be false, unlike the
            // EvaluationCondition given its own store in the next fact.
            Assert.False(Build("<M><Evaluation>30.00:00:00</Evaluation></M>", manager).Value);
        }

        [Fact]
        public void EvaluationExpiresAfterItsDurationAndStaysExpiredWhenTheClockIsTurnedBack()
        {
            // Both conditions share this store and key, so the second is expected to see the start
            // recorded by the first.
            var time = new FakeTime { Utc = new DateTime(2030, 1, 1, 0, 0, 0, DateTimeKind.Utc) };
            var store = new SimpleMemoryContext();
            var trial = new EvaluationCondition(store, time) { Key = "Trial", Duration = TimeSpan.FromDays(30) };
            Assert.True(trial.Value);

            // 31 days after the start exceeds the 30-day Duration.
            time.Utc = time.Utc.AddDays(31);
            Assert.False(new EvaluationCondition(store, time) { Key = "Trial", Duration = TimeSpan.FromDays(30) }.Value);

            // Trace: 1 January plus 31 days minus 30 days is 2 January, inside the trial. The
            // condition must still be false, because it has already seen the later time.
            time.Utc = time.Utc.AddDays(-30);
            Assert.False(trial.Value);
        }

        [Fact]
        public void NodeLockComparesTheMachineIdWithTheLicenseNode()
        {
            var manager = EmptyManager();
            // The manager has no Node property, so the node lock fails with NodeIdMismatch.
            var condition = Build("<Station><NodeLocked /></Station>", manager);
            Assert.StartsWith("NodeIdMismatch", FirstFailure((ICanValidate)condition));

            // The identifier is built from the first six bytes of the SHA-256 of Tormera_, the
            // machine name, _ and the domain, written as three hyphen-separated groups of four
            // uppercase hex digits.
            var hash = SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes("Tormera_" + Environment.MachineName + "_" + Environment.UserDomainName));
            var id = NodeLockFactory.GetNodeIdentifier();
            Assert.Equal($"{hash[0]:X2}{hash[1]:X2}-{hash[2]:X2}{hash[3]:X2}-{hash[4]:X2}{hash[5]:X2}", id);

            // The matching Node property is added after the condition was built, and the condition
            // is still granted.
            manager.AddLicenseProperty(new StringProperty("Node", id));
            Assert.True(condition.Value);
        }

        [Fact]
        public void NodeLockedModuleWithExpiryIsGrantedOnTheLicensedNode()
        {
            var manager = EmptyManager();
            var license = new LicenseDocument("<Tormera.License><Conditions><Station><Expires>2099-12-31</Expires><NodeLocked /></Station></Conditions>"
                                              + "<Properties><String Name=\"Node\">" + NodeLockFactory.GetNodeIdentifier() + "</String></Properties></Tormera.License>");
            // The document fails the signature check for Test, yet filling the manager from it
            // must still grant Station on this node before its expiry.
            Assert.False(license.HasValidSignatureForProduct("Test"));

            license.PopulateLicenseDetails(manager);

            Assert.True(manager.GetLicenseCondition("Station").Value);
        }

        [Fact]
        public void DialogNamesTheModulesOwnProblemAndRejectsAPastedTextThatIsNoLicense()
        {
            var manager = EmptyManager();
            // Old has expired, and Station is node-locked with no Node property, so neither is
            // granted.
            manager.AddLicenseCondition("Old", Build("<Old><Expires>2000-01-01</Expires></Old>", manager));
            manager.AddLicenseCondition("Station", Build("<Station><NodeLocked /></Station>", manager));
            using (var view = new LicenseManagementView { LicenseManager = manager, Product = "Demo", Version = new Version(2, 1) })
            {
                // The controller is made for Station, so the problem label must name the node
                // mismatch, filled in with Not Available, and not Old's expiry.
                new LicenseManagementController(view, manager, "Station");
                view.UpdateLicenseDetails();
                Assert.False(view.Controls["buttonOK"].Enabled);
                Assert.Equal(string.Format(CultureInfo.CurrentCulture, Resources.NodeIdMismatchMessage, "Not Available"), view.Controls["labelProblem"].Text);

                // Clipboard text with no licence element is rejected by the copy request. The
                // message carries Test, the name the manager was created with, not the view's
                // Product.
                Clipboard.SetText("Dear customer, your licence follows.");
                view.RequestCopyLicense(view, EventArgs.Empty);
                Assert.Equal(string.Format(CultureInfo.CurrentCulture, CommonResources.ClipboardLicenseInvalid, "Test"), view.Controls["labelProblem"].Text);
            }
        }

        [Fact]
        public void ContextsStoreAndSupplyNamedValues()
        {
            var memory = new SimpleMemoryContext();
            memory.SetValue("Count", 3);
            Assert.Equal(3, memory.GetValue<int>("Count"));
            // Without a handler a missing name throws. Once ValueNotFound is handled, the value
            // set on the event args is returned instead.
            Assert.Throws<KeyNotFoundException>(() => memory.GetValue("Missing"));
            memory.ValueNotFound += (s, e) => e.Value = e.ParameterName + " supplied";
            Assert.Equal("Missing supplied", memory.GetValue<string>("Missing"));

            // Writes under a test key in the current user's registry, so the value stays there
            // after the run.
            var registry = new RegistryContext(Registry.CurrentUser, @"Software\Tormera\LicensingTests");
            registry.SetValue("Count", 3);
            // A second context on the same key reads the value back as the string 3. An absent
            // name reads as an empty string, and typed reads convert: Count as 3, the absent name
            // as false.
            Assert.Equal("3", new RegistryContext(Registry.CurrentUser, @"Software\Tormera\LicensingTests").GetValue<string>("Count"));
            Assert.Equal(string.Empty, registry.GetValue("Absent"));
            Assert.Equal(3, registry.GetValue<int>("Count"));
            Assert.False(registry.GetValue<bool>("Absent"));
        }

        [Fact]
        public void StartupHandsBackTheModuleConditionOfTheApplicationsManager()
        {
            var manager = EmptyManager();
            var expired = Build("<Old><Expires>2000-01-01</Expires></Old>", manager);
            manager.AddLicenseCondition("Old", expired);
            // Registered under the application name that CommonStartup is given below.
            ObjectFactory.Container.Configure(x => x.For<ILicenseManager>().Add(manager).Named("LicensingTests"));

            // canRun is expected to be the very condition added for Old.
            ServiceHelper.CommonStartup(AppDomain.CurrentDomain, "LicensingTests", "Old", out var canRun);
            Assert.Same(expired, canRun);
            Assert.Same(manager, LicenseManagement.GetFirstLicenseManagerWithConditionNamed("Old"));
            // Under a name with no registered manager, the console startup still hands back a
            // condition for Old, and it is false.
            ConsoleHelper.CommonStartup(AppDomain.CurrentDomain, "Fallback", "Old", out canRun);
            Assert.False(canRun.Value);
        }

        private class FakeTimeUpdate : ITimeUpdate
        {
            /// <summary>
            /// Subscriptions are ignored; only FiveSeconds can be raised.
            /// </summary>
            public event EventHandler<TimeUpdateEventArgs> OneSecond { add { } remove { } }
            public event EventHandler<TimeUpdateEventArgs> FiveSeconds;
            public void Raise(DateTime utc) => FiveSeconds?.Invoke(this, new TimeUpdateEventArgs(utc));
        }

        private class FakeTime : ITime
        {
            /// <summary>
            /// A public field the tests set directly; Now gives the same instant in local time.
            /// </summary>
            public DateTime Utc;
            public DateTime Now() => Utc.ToLocalTime();
            public DateTime UtcNow() => Utc;
        }
    }
}
