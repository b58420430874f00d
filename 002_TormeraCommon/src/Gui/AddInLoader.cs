/*
 * Finds every IGuiAddInObserver registered in the container and keeps those valid for the product.
 * It sorts them by LoadOrder and registers each one with the optional subject and the optional
 * About control, raising progress events as it goes. If one add-in throws, the error is logged and
 * the loop moves on to the next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using log4net;
using Tormera.Core.Util;
using Tormera.Common.Gui.Properties;
using StructureMap;

namespace Tormera.Common.Gui
{
    public class AddInLoader : IProgressProvider
    {
        private IContainer Container { get; set; }
        private IGuiAddInSubject? Subject { get; set; }
        private IAboutControl? AboutControl { get; set; }

        private readonly string _product;
        private readonly ILog _logger = typeof(AddInLoader).Log();

        public AddInLoader(IGuiAddInSubject? addInSubject, IAboutControl? aboutControl, IContainer container, string productName)
        {
            _product = productName;
            Subject = addInSubject;
            AboutControl = aboutControl;
            Container = container;
        }

        public void RegisterKnownAddIns()
        {
            RaiseProgressUpdate(Resources.LocatingAddInModules, 0, 0);

            var addIns = Container.GetAllInstances<IGuiAddInObserver>();
            // The list is filtered before it is sorted. ToList fixes the count, so the progress
            // total matches the loop.
            List<IGuiAddInObserver> validModules = addIns.Where(p => p.IsValidForProduct(_product)).OrderBy(o => o.LoadOrder).ToList();

            var count = validModules.Count;
            var i = 0;
            foreach (var addIn in validModules)
            {
                // Progress is reported before each add-in is registered. With three add-ins the
                // reports run 0/3, 1/3 and 2/3, and the final call below reports 3/3 with an empty
                // message.
                RaiseProgressUpdate(string.Format(CultureInfo.CurrentCulture, Resources.LoadingAddIn, addIn.Name), count, i++);
                Thread.CurrentThread.Join(1); // Required for progress events to fire...
                try
                {
                    // A null subject or About control skips only that step. The other one still
                    // runs.
                    Subject?.RegisterAddIn(addIn);
                    AboutControl?.AddDetails(addIn);
                }
                catch (Exception ex)
                {
                    _logger.Error($"Unable to register the {addIn.Name} add-in.", ex);
                }
            }
            RaiseProgressUpdate(string.Empty, count, count);
        }

        public event EventHandler<ProgressEventArgs>? OnProgressUpdate;
        private void RaiseProgressUpdate(string message, int total, int completed)
        {
            OnProgressUpdate?.Invoke(this, new ProgressEventArgs(message, total, completed, 1));
        }
    }
}
