/*
 * Combines a property page container and a status provider with delete, apply and revert events
 * for a settings view.
 */
using System;

namespace Tormera.Common.Gui
{
    public interface ISettingContainerView : IPropertyPageContainer, IStatusProvider
    {
        event EventHandler OnDelete;
        event EventHandler OnApply;
        event EventHandler OnRevert;
    }
}
