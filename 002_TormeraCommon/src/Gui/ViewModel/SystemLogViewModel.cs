/*
 * Keeps a newest-first list of log entries for a WPF view, capped at MaximumMessageCount. Entries
 * is registered with WPF collection synchronization using itself as the lock. Both changing
 * methods lock it and run their edits through WpfHelper.TriggerOnUiThread. Batches go in at the
 * top, and trimming drops entries from the end.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;
using Tormera.Common.Commands;
using Tormera.Common.Conversion;
using Tormera.Common.Registration;

namespace Tormera.Common.Gui.ViewModel
{
    public class SystemLogViewModel : NotifyPropertyChangedBase
    {
        private int lastMessageId = 0;

        public ObservableCollection<SystemLogEntryViewModel> Entries { get; } = 
            new ObservableCollection<SystemLogEntryViewModel>();
            
        public int LastMessageId 
        { 
            get { return lastMessageId; }
            set { SetField(ref lastMessageId, value); }
        }

        private int maximumMessageCount = 1000;
        public int MaximumMessageCount 
        { 
            get { return maximumMessageCount; }
            // Lowering the cap trims at once; raising it removes nothing.
            set { if(SetField(ref maximumMessageCount, value)) RemoveExcessEntries(); }
        }

        public SystemLogViewModel(AddItemsToSystemLogCommand addItemsCommand)
        {
            Refresh = addItemsCommand;
            WpfHelper.TriggerOnUiThread(
                () => BindingOperations.EnableCollectionSynchronization(Entries, Entries));
        }

        public void RemoveExcessEntries()
        {
            // With 1003 entries and a cap of 1000 this is 3, and the loop below removes the last
            // three; zero or less returns without locking.
            var entriesToRemove = Entries.Count - maximumMessageCount;
            if(entriesToRemove <= 0) return;
            lock(Entries)
            {
                WpfHelper.TriggerOnUiThread(
                    () =>
                    {
                        var currentMessageCount = Entries.Count;
                        while(currentMessageCount > maximumMessageCount)
                        {
                            currentMessageCount--;
                            Entries.RemoveAt(currentMessageCount);
                        }
                    });
            }
        }

        public AddItemsToSystemLogCommand Refresh { get; }

        public void AddEntries(IEnumerable<SystemLogEntryViewModel> newEntries)
        {
            lock(Entries)
            {
                WpfHelper.TriggerOnUiThread(
                    () =>
                    {
                        // insertAt advances so a batch keeps its own order at the top: adding A
                        // then B to [X] gives [A, B, X]. No trimming happens here.
                        var insertAt = 0;
                        foreach(var entry in newEntries)
                        {
                            Entries.Insert(insertAt++, entry);
                        }
                    });
            }
        }
    }
}
