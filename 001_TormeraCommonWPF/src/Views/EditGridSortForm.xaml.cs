/*
 * Code-behind for a window that edits grid sorting, exposed through IDialog by forwarding each
 * explicit member to the matching Window member.
 */
using System.ComponentModel;
using System.Windows;
using Tormera.Common.Gui;

namespace Tormera.Common.WPF.Views
{
	public partial class EditGridSortForm : Window, IDialog
	{
		public EditGridSortForm()
		{
			InitializeComponent();
		}

		event CancelEventHandler IDialog.Closing
		{
			add { Closing += value; }
			remove { Closing -= value; }
		}

		event System.EventHandler IDialog.Closed
		{
			add { Closed += value; }
			remove { Closed -= value; }
		}

		void IDialog.Show() => Show();

		bool? IDialog.ShowDialog() => ShowDialog();

		/// <summary>
		/// Assigning a value closes the window only when it was opened with ShowDialog.
		/// </summary>
		bool? IDialog.DialogResult
		{
			get => DialogResult;
			set => DialogResult = value;
		}

		void IDialog.Hide() => Hide();

		void IDialog.Close() => Close();

		object IDialog.DataContext
		{
			get => DataContext;
			set => DataContext = value;
		}

		Window IDialog.Owner
		{
			get => Owner;
			set => Owner = value;
		}
	}
}
