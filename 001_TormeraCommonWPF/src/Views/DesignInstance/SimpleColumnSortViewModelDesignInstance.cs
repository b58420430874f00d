/*
 * Gives the XAML designer a column-sort view model built from five fixed Site columns and a preset
 * two-column sort.
 */
using log4net.Core;
using Tormera.Common.WPF.ViewModel;

namespace Tormera.Common.WPF.Views.DesignInstance
{
	class SimpleColumnSortViewModelDesignInstance : SimpleColumnSortCommandViewModel
	{
		public SimpleColumnSortViewModelDesignInstance() 
			: base(DesignTimeColumnSource, "Site Name:Ascending,Site Description:Descending")
		{
		}
		
		/// <summary>
		/// Static initializers finish before the first instance is constructed, so this source is
		/// ready when the base constructor receives it.
		/// </summary>
		private static readonly Behaviors.GridColumnSource DesignTimeColumnSource =
			new Behaviors.GridColumnSource(new SimpleMemoryContext())
			{
				new Behaviors.ColumnDescriptor() {Id = 0, DisplayMember = "Site ID", Header = "Site ID", GridViewName = "SiteView"},
				new Behaviors.ColumnDescriptor() {Id = 1, DisplayMember = "Station Number", Header = "Station Number", GridViewName = "SiteView"},
				new Behaviors.ColumnDescriptor() {Id = 2, DisplayMember = "Site Name", Header = "Site Name", GridViewName = "SiteView"},
				new Behaviors.ColumnDescriptor() {Id = 3, DisplayMember = "Site Type", Header = "Site Type", GridViewName = "SiteView"},
				new Behaviors.ColumnDescriptor() {Id = 4, DisplayMember = "Site Description", Header = "Site Description", GridViewName = "SiteView"},
			};
	}
}
