/*
 * Appends every item of a list to an observable collection in list order, adding them one at a
 * time.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage
{
    public static class ObservableCollectionExtension
    {
        public static void AddRange<T>(this ObservableCollection<T> t, IList<T> items)
        {
            foreach (var item in items)
            {
                // Each Add raises its own change notification, so an empty list raises none.
                t.Add(item);
            }
        }
    }
}
