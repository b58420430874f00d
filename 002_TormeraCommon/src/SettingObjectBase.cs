using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Tormera.Common
{
    /// <summary>
    /// Base class for classes wishing to implement <see cref="ISettingsObject" />.
    /// </summary>
    public abstract class SettingObjectBase : GlobalizedObjectBase, ISettingsObject, ICanValidate, IRaisesChanged, IPersistenceMechanism
    {
        /// <summary>
        /// Children are kept so they can be removed, and unsubscribed, later.
        /// </summary>
        private readonly Collection<ISettingsObject> childSettings = new Collection<ISettingsObject>();
        private bool changed;
        private string lastChangeName;
        private object lastChangeNewValue;
        private object lastChangePreviousValue;
        private bool preventChangeEvents;
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingObjectBase"/> class.
        /// </summary>
        protected SettingObjectBase()
        {
        }

        /// <summary>
        /// Called when a child setting has changed (so that we can propagate the event upwards).
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SettingChangeEventArgs" /> instance containing the event data.</param>
        private void ChildChanged(object sender, SettingChangeEventArgs e)
        {
            // Sender and args are forwarded unchanged, so parent listeners see the child as sender
            // with the child's own name. DisableChangeEvents does not stop this forwarding.
            Changed?.Invoke(sender, e);
        }

        /// <summary>
        /// Adds a child object which implements the <see cref="ISettingsObject" /> interface.
        /// </summary>
        /// <param name="item">The child item to add.</param>
        public void AddChildSettingsObject(ISettingsObject item)
        {
            if (item is IRaisesChanged raisesChanged)
            {
                // The handler is subscribed only when the child raises Changed. Adding the same
                // child twice subscribes twice.
                raisesChanged.Changed += ChildChanged;
            }

            childSettings.Add(item);
        }

        /// <summary>
        /// Removes a child object which implements the <see cref="ISettingsObject" /> interface.
        /// </summary>
        /// <param name="item">The child item to remove.</param>
        public void RemoveChildSettingsObject(ISettingsObject item)
        {
            if (childSettings.Contains(item))
            {
                // Collection.Remove drops only one occurrence, and the handler is removed once.
                childSettings.Remove(item);
                if (item is IRaisesChanged raisesChanged)
                {
                    raisesChanged.Changed -= ChildChanged;
                }
            }
        }

        /// <summary>
        /// Allows for settings change indications to be more easily disabled when validation or default initialization is occurring.
        /// </summary>
        /// <value><c>true</c> if disable change events; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool DisableChangeEvents
        {
            get
            {
                return preventChangeEvents;
            }

            set
            {
                // This flag gates only PrepareRaiseChanged and ExecuteRaiseChanged.
                preventChangeEvents = value;
            }
        }

        /// <summary>
        /// Performs the validation.
        /// </summary>
        /// <param name="failureHandler">The failure notification.</param>
        /// <param name="validationContext">The validation context.</param>
        /// <returns><c>true</c> if validation occurred correctly, otherwise <c>false</c>.</returns>
        public virtual bool PerformValidation(ValidationFailureHandler failureHandler, IContext validationContext)
        {
            return true;
        }

        /// <summary>
        /// Reads the object into this object.
        /// </summary>
        /// <param name="persistedObject">The persisted object.</param>
        /// <returns>System.Object.</returns>
        public virtual object Read(string persistedObject)
        {
            object retVal;
            try
            {
                // Specify the typed parameter so that NetReflector knows the appropriate object to deserialize into
                retVal = NetReflectorSerializationHelper.DeserializeIntoExistingObject(persistedObject, this);
            }
            catch (TormeraSerializationException)
            {
                if (this is ITaskSettings settingsObject)
                {
                    // On a serialization failure, ITaskSettings objects fall back to their own
                    // text format. Every other type rethrows.
                    retVal = settingsObject.Parse(persistedObject);
                }
                else
                {
                    throw;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Writes the given object to a string.
        /// </summary>
        /// <param name="itemToPersist">The item to persist.</param>
        /// <returns>System.String.</returns>
        public virtual string Write(object itemToPersist)
        {
            string retVal;
            try
            {
                retVal = NetReflectorSerializationHelper.Serialize(itemToPersist);
            }
            catch (TormeraSerializationException)
            {
                if (this is ITaskSettings settingsObject)
                {
                    // Pairs with the Parse fallback in Read.
                    retVal = settingsObject.ToString();
                }
                else
                {
                    throw;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Occurs when [changed].
        /// </summary>
        public event EventHandler<SettingChangeEventArgs> Changed;

        /// <summary>
        /// Copies the settings of the source object to this object.
        /// </summary>
        /// <param name="source">The source object to copy.</param>
        /// <returns><c>true</c> if successful, false otherwise.</returns>
        /// <exception cref="ArgumentException">Thrown when the source object is not the same valid type as this object.</exception>
        public virtual bool CopySettingsFrom(object source)
        {
            // Types are compared by full name. A source of any other type is ignored, and true is
            // still returned.
            if (source.GetType().FullName.Equals(GetType().FullName, StringComparison.Ordinal))
            {
                if (source is not IPersistenceMechanism service) throw new ArgumentException("Object passed does not implement IPersistenceMechanism.", "source");
                // Copying round-trips through the source's serialized text, so only what Write
                // persists is copied.
                var sourceString = service.Write(service);
                Read(sourceString);
            }
            return true;
        }

        /// <summary>
        /// Copies the settings of this object to the destination object.
        /// </summary>
        /// <param name="destination">The destination object.</param>
        /// <returns><c>true</c> if successful, false otherwise.</returns>
        /// <exception cref="ArgumentException">Thrown when the destination object is not the same valid type as this object.</exception>
        public virtual bool CopySettingsTo(object destination)
        {
            if (destination.GetType().FullName.Equals(GetType().FullName, StringComparison.Ordinal))
            {
                if (destination is not IPersistenceMechanism service) throw new ArgumentException("Object passed does not implement IPersistenceMechanism.", "destination");
                // Mirrors CopySettingsFrom: this object is written and the destination reads the
                // text.
                var sourceString = Write(this);
                service.Read(sourceString);
            }
            return true;
        }

        /// <summary>
        /// Handles a validation failure with or without an exception (null exception is passed in that case)
        /// </summary>
        /// <param name="sender">The sender of the validation failure notification.</param>
        /// <param name="failureDetails">Details of the failure.</param>
        /// <returns>True to throw an exception based on the validation failure, false otherwise.</returns>
        private bool NullValidationFailureDelegate(object sender, IValidationFailure failureDetails)
        {
            var retVal = true;
            if (failureDetails.Severity != default(ValidationFailureSeverity))
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Prepares for the raise of a changed event by comparing the previous value to the new value.
        /// </summary>
        /// <param name="name">The name of the item which changed.</param>
        /// <param name="previousValue">The previous value.</param>
        /// <param name="newValue">The new value (or a hint at what it is).</param>
        protected void PrepareRaiseChanged(string name, object previousValue, object newValue)
        {
            // While disabled, changes are not recorded at all. Re-enabling does not replay them.
            if (preventChangeEvents) return;

            // Only the latest differing change is kept and overwrites any pending one.
            // ExecuteRaiseChanged then reports a single event with that change's name and previous
            // value.
            if (!Equals(previousValue, newValue))
            {
                changed = true;
                lastChangeName = name;
                lastChangePreviousValue = previousValue;
                lastChangeNewValue = newValue;
            }
        }

        /// <summary>
        /// Raises settings changed events should the setting indeed change.
        /// </summary>
        protected void ExecuteRaiseChanged()
        {
            // changed stays set when events are disabled or nobody is subscribed. The pending
            // change is raised on a later call once both allow it.
            if (!changed) return;
            if (preventChangeEvents) return;
            if (Changed == null) return;
            // Cleared before invoking, so a handler that calls ExecuteRaiseChanged again raises
            // nothing.
            changed = false;
            Changed(this, new SettingChangeEventArgs(lastChangeName, lastChangePreviousValue));
        }
    }
}
