/*
 * Code-behind for a progress window with one bar, exposed through IDialog by forwarding each
 * explicit member to the matching Window member.
 */
using System.ComponentModel;
using System.Windows;
using Tormera.Common.Gui;

namespace Tormera.Common.WPF.Views
{
	public partial class SingleProgressForm : Window, IDialog
	{
		public SingleProgressForm()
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

		/// <summary>
		/// Show returns at once, while ShowDialog blocks until the window closes.
		/// </summary>
		void IDialog.Show() => Show();

		bool? IDialog.ShowDialog() => ShowDialog();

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
