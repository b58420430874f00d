using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Tormera.Common;
/// <summary>
/// Class that can broadcast setting change events.
/// </summary>
public class RaisesChangedBase : IRaisesChanged
{
    #region Overrides of RaisesChangedBase

    /// <summary>
    /// Sets the field.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="field">The field.</param>
    /// <param name="value">The value.</param>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns></returns>
    protected bool SetField<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        // An equal value raises nothing and returns false, so setting the same value again is
        // silent.
        if (EqualityComparer<T>.Default.Equals(field, value)) return false;
        // The args capture the old value before assignment. Handlers get the previous value from
        // the args and read the new one from the property.
        var args = new SettingChangeEventArgs(propertyName, field);
        field = value;
        // Raised after the field is updated. CallerMemberName supplies the name when this is
        // called from a property setter.
        Changed?.Invoke(this, args);
        return true;
    }

    #endregion

    #region Implementation of IRaisesChanged

    /// <summary>
    /// Occurs when setting changed.
    /// </summary>
    public event EventHandler<SettingChangeEventArgs>? Changed;

    #endregion

    #region Protected Functions

    /// <summary>
    /// Called when property changed.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="previousValue">The previous value.</param>
    protected void OnPropertyChanged(string propertyName, object previousValue)
    {
        Changed?.Invoke(this, new SettingChangeEventArgs(propertyName, previousValue));
    }

    /// <summary>
    /// Called when property changed.
    /// </summary>
    /// <param name="args">The <see cref="SettingChangeEventArgs"/> instance containing the event data.</param>
    protected void OnPropertyChanged(SettingChangeEventArgs args)
    {
        Changed?.Invoke(this, args);
    }

    #endregion
}
