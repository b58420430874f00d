/*
 * Makes a WinForms Form the native owner of a WPF window through its handle.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using Tormera.Common.Gui;

namespace Tormera.Common.WPF
{
	public static class WpfFormExtensions
	{
		public static void UseWindowsFormAsParent(this Window window, Form parent)
		{
			// A null parent falls back to the registered IGuiAddInSubject when that is a Form;
			// otherwise an exception is thrown.
			var parentform = parent ?? ObjectFactory.GetInstance<IGuiAddInSubject>() as Form;
			if (parentform == null)
			{
				throw new InvalidOperationException(
					"No valid parent form can be found for the " + window.Name + " window.");
			}

			var interopHelper = new WindowInteropHelper(window) {Owner = parentform.Handle};
		}
	}
}
