/*
 * Markup extension that yields the root object of the XAML being loaded. It returns null when the
 * service provider offers no IRootObjectProvider. The root is returned as is, whatever its type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xaml;


namespace Tormera.Common.Behaviors
{
    [MarkupExtensionReturnType(typeof(ContentControl))]
    public class RootObject : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            IRootObjectProvider rootObjectProvider = (IRootObjectProvider)serviceProvider.GetService(typeof(IRootObjectProvider));
            if (rootObjectProvider != null)
            {
                return rootObjectProvider.RootObject;
            }
            return null;
        }
    }
}
