/*
 * Sets up context-sensitive help at startup. If the container provides an IApplicationHelp, this
 * gives it the navigator and then lets each IContextHelpRegistration add its topics. Any
 * registration that throws is logged and skipped. Without a help service it returns at once and
 * raises no progress.
 */
using System;
using System.Linq;
using log4net;
using Tormera.Common.Gui;
using Tormera.Common.Properties;
using StructureMap;

namespace Tormera.Common.Help
{
    public class ContextHelpLoader : IProgressProvider
    {
        private IContainer Container { get; set; }
        private readonly ILog _logger = LogManager.GetLogger(typeof(ContextHelpLoader));

        public ContextHelpLoader(IContainer container)
        {
            Container = container;
        }

        public void RegisterContextHelp(INavigable navigateUsing)
        {
            var help = Container.TryGetInstance<IApplicationHelp>();
            if (help == null) return;

            RaiseProgressUpdate(Resources.RegisteringContextHelp, 0, 0);
            // The navigator is attached before any topics are registered, so the help service can
            // resolve locations as soon as it is shown.
            help.Navigator = navigateUsing;

            // The query is deferred, so Count() and the foreach below each call GetAllInstances.
            var addInList = from addIn in Container.GetAllInstances<IContextHelpRegistration>()
                            select addIn;

            var total = addInList.Count();
            var completed = 0;
            foreach (var addIn in addInList)
            {
                // Reports the number finished before each registration. The last report after the
                // loop gives total of total.
                RaiseProgressUpdate(Resources.RegisteringContextHelp, total, completed++);
                try
                {
                    addIn.RegisterWith(help);
                }
                catch (Exception ex)
                {
                    _logger.Error("Problem registering context-specific help.", ex);
                }
            }
            RaiseProgressUpdate(Resources.RegisteringContextHelp, total, total);
        }

        public event EventHandler<ProgressEventArgs>? OnProgressUpdate;
        private void RaiseProgressUpdate(string message, int total, int completed)
        {
            OnProgressUpdate?.Invoke(this, new ProgressEventArgs(message, total, completed, 1));
        }
    }
}
