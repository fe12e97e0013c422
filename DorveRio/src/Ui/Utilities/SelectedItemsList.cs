using Calnotor.TableObjects;
using System.Collections.Generic;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Ui.Utilities
{
    /// <summary>
    /// list of selected objects
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SelectedItemsList<T> : HashSet<WrappedSelection<T>> where T : class, ITableObject
    {
        /// <summary>
        /// ctor
        /// </summary>
        public SelectedItemsList() : base()
        {
        }
    }
}
