using System;
using Prism.Commands;

namespace LibraryShared.ViewModels.Popups
{
    /// <summary>
    /// Elemento de una lista emergente: el texto con que se muestra y el comando que lo elige.
    /// </summary>
    public class SelectItemViewModel
    {
        #region Constructor

        public SelectItemViewModel(string name, Action select)
        {
            Name = name;
            SelectCommand = new DelegateCommand(select);
        }

        #endregion

        #region Properties

        public string Name { get; }

        public DelegateCommand SelectCommand { get; }

        #endregion
    }
}
