/*
 * Code-behind that only loads the view's XAML markup.
 */
using System.Windows.Controls;

namespace Tormera.Common.WPF.Views
{
	public partial class StatusMessageCollectionView : UserControl
	{
		public StatusMessageCollectionView()
		{
			InitializeComponent();
		}
	}
}
