/*
 * Connects the Help command to compiled HTML Help files. Elements carry a Filename and a ContextId
 * as attached properties. The static constructor binds ApplicationCommands.Help on every
 * FrameworkElement. The command is enabled only when a filename set on the element or a visual
 * ancestor names an existing file. Running it walks up from the original source to the nearest
 * non-zero ContextId and opens that topic through hhctrl.ocx. GetLocalizedHelpPath builds a help
 * path that prefers a folder for the current UI language.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using log4net;

namespace Tormera.Common.WPF
{
	public static class Help
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(Help));

		#region HtmlHelp DLL Imports

		[Flags]
		public enum HtmlHelpCommand : uint
		{
			HH_DISPLAY_TOPIC = 0x0000, // 0 - Home Topic
			HH_DISPLAY_TOC = 0x0001, // 1 - Show TOC
			HH_DISPLAY_INDEX = 0x0002, // 2
			HH_DISPLAY_SEARCH = 0x0003, // 3
			HH_HELP_CONTEXT = 0x000F, // F - Topic ID integer
			HH_CLOSE_ALL = 0x0012, // 18 - Close all help windows
		}

		[DllImport("hhctrl.ocx", CharSet = CharSet.Unicode, SetLastError = true)]
		static extern IntPtr HtmlHelp
		(
			IntPtr hWndCaller,
			string helpFile,
			HtmlHelpCommand command,
			int data
		);

		#endregion

		#region HtmlHelp utility methods

		public static readonly DependencyProperty FilenameProperty =
			DependencyProperty.RegisterAttached("Filename", typeof (string), typeof (Help));

		/// <summary>
		/// Registered without metadata, so an unset ContextId reads as 0, which the lookup treats
		/// as not set.
		/// </summary>
		public static readonly DependencyProperty ContextIdProperty =
			DependencyProperty.RegisterAttached("ContextId", typeof (int), typeof (Help));

		public static string GetFilename(DependencyObject d)
		{
			return (string) d.GetValue(FilenameProperty);
		}

		public static void SetFilename(DependencyObject d, string value)
		{
			d.SetValue(FilenameProperty, value);
		}

		public static int GetContextId(DependencyObject d)
		{
			return (int) d.GetValue(ContextIdProperty);
		}

		public static void SetContextId(DependencyObject d, int value)
		{
			d.SetValue(ContextIdProperty, value);
		}

		/// <summary>
		/// CanExecute is only ever set to true here; without a filename or an existing file it
		/// keeps its default of false.
		/// </summary>
		static void CanShowContextHelp(object sender, CanExecuteRoutedEventArgs args)
		{
			var element = sender as FrameworkElement;

			if (element != null)
			{
				var filename = FindFilename(element);

				if (!string.IsNullOrEmpty(filename) && System.IO.File.Exists(filename))
					args.CanExecute = true;
			}
		}

		static void ShowContextHelp(object sender, ExecutedRoutedEventArgs args)
		{
			var source = args.OriginalSource as DependencyObject;

			if (source != null)
			{
				var contextId = GetContextId(source);

				// Climbs visual parents until a non-zero ContextId is found or the tree runs out.
				while (contextId == 0 && source != null)
				{
					source = VisualTreeHelper.GetParent(source);

					if (source != null)
						contextId = GetContextId(source);
				}

				HtmlHelp(IntPtr.Zero, FindFilename(source), HtmlHelpCommand.HH_HELP_CONTEXT, contextId);
			}
		}

		/// <summary>
		/// Recurses through visual parents and returns the first non-empty Filename, or null at the
		/// root.
		/// </summary>
		static string FindFilename(DependencyObject sender)
		{
			if (sender != null)
			{
				var filename = GetFilename(sender);

				return !string.IsNullOrEmpty(filename)
					? filename
					: FindFilename(VisualTreeHelper.GetParent(sender));
			}

			return null;
		}

		#endregion

		/// <summary>
		/// The binding exists only after the type initializer runs, which happens on first use of
		/// Help, such as setting one of its attached properties.
		/// </summary>
		static Help()
		{
			CommandManager.RegisterClassCommandBinding(
				typeof (FrameworkElement), new CommandBinding(
					ApplicationCommands.Help, ShowContextHelp, CanShowContextHelp));
		}

		/// <summary>
		/// With root C:\App\bin, file Manual.chm and UI culture German, it tries
		/// C:\App\bin\..\Help\de\Manual.chm first. Otherwise it returns
		/// C:\App\bin\..\Help\Manual.chm without checking that this file exists.
		/// </summary>
		public static string GetLocalizedHelpPath(string helpContentRoot, string fileName)
		{
			var cultureCode = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
			var fullPath = System.IO.Path.Combine(helpContentRoot, @"..\Help\" + cultureCode + "\\" + fileName);

			var localized = System.IO.File.Exists(fullPath);
			if (localized == true)
			{
				_logger.Debug("A localized help file was found at " + fullPath + ".");
				return fullPath;
			}

			fullPath = System.IO.Path.Combine(helpContentRoot, @"..\Help\" + fileName);
			_logger.Debug("Using default help file from " + fullPath + ".");

			return fullPath;
		}
	}
}
