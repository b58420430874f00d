/*
 * Code-behind for a column-chooser window that exposes itself through IDialog. Each explicit
 * IDialog member forwards to the Window's own event, method or property.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Tormera.Common.Gui;

namespace Tormera.Common.WPF.Views
{
	public partial class ColumnsSelectorView : Window, IDialog
	{
		public ColumnsSelectorView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setting DialogResult on a window opened with ShowDialog closes it and makes ShowDialog
		/// return true.
		/// </summary>
		void ApplyChanges_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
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
