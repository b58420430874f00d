/*
 * Walks up a mixed logical and visual element tree. GetParentObject picks one parent per step, and
 * TryFindAncestorOfType repeats it until a match of the requested type or a null parent.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace Tormera.Common.WPF
{
	public static class DependencyObjectExtensions
	{
		static readonly PropertyInfo InheritanceContextProp = typeof(DependencyObject).GetProperty("InheritanceContext",
			BindingFlags.Instance |
			BindingFlags.NonPublic);

		/// <summary>
		/// The search starts at the parent, so the starting object itself is never returned, even
		/// when it is of type T.
		/// </summary>
		public static T TryFindAncestorOfType<T>(this DependencyObject child) where T : DependencyObject
		{
			while (true)
			{
				var parentObject = child.GetParentObject();
				if (parentObject == null)
				{
					return null;
				}

				if (parentObject is T asParentType)
				{
					return asParentType;
				}

				child = parentObject;
			}
		}

		/// <summary>
		/// Content elements never fall back to the visual tree and yield null if neither lookup
		/// finds a parent. A FrameworkElement prefers its logical Parent and falls back to its
		/// visual parent when that is null.
		/// </summary>
		public static DependencyObject GetParentObject(this DependencyObject child)
		{
			if (child == null) return null;

			//handle content elements separately
			if (child is ContentElement contentElement)
			{
				var parent = ContentOperations.GetParent(contentElement);
				if (parent != null) return parent;
				var frameworkContentElement = contentElement as FrameworkContentElement;
				return frameworkContentElement?.Parent;
			}

			//also try searching for parent in framework elements (such as DockPanel, etc)
			if (child is FrameworkElement frameworkElement)
			{
				var parent = frameworkElement.Parent;
				if (parent != null) return parent;
			}

			//if it's not a ContentElement, rely on VisualTreeHelper
			return VisualTreeHelper.GetParent(child);
		}
	}
}
