using System;
using System.Threading.Tasks;
using System.Windows.Input;
using LibraryShared.ViewModels;
using Prism.Commands;

namespace LibraryOrder.Concret.ViewModels.Domain
{
    /// <summary>
    /// Uso del producto en la lista emergente: los campos de TypeUseResponseModel, para mapearlo en
    /// ambos sentidos, y el comando que lo elige.
    /// </summary>
    public class ProductUseViewModel : ViewModelBase
    {
        #region Delegates

        /// <summary>
        /// Se lanza con el uso tocado; la lista que lo escucha espera la tarea para volver.
        /// </summary>
        public delegate Task ProductUseDelegate(ProductUseViewModel sender);

        #endregion

        #region Events

        /// <summary>
        /// Uso elegido.
        /// </summary>
        public event ProductUseDelegate Select;

        #endregion

        #region Fields

        private string _code;
        private string _description;
        private string _shortDescription;
        private string _updateDate;
        private string _version;

        #endregion

        #region Properties

        public string Code
        {
            get => _code;
            set
            {
                if (string.Equals(_code, value, StringComparison.Ordinal)) return;
                _code = value;
                OnPropertyChanged(nameof(Code));
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal)) return;
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public string ShortDescription
        {
            get => _shortDescription;
            set
            {
                if (string.Equals(_shortDescription, value, StringComparison.Ordinal)) return;
                _shortDescription = value;
                OnPropertyChanged(nameof(ShortDescription));
            }
        }

        public string UpdateDate
        {
            get => _updateDate;
            set
            {
                if (string.Equals(_updateDate, value, StringComparison.Ordinal)) return;
                _updateDate = value;
                OnPropertyChanged(nameof(UpdateDate));
            }
        }

        public string Version
        {
            get => _version;
            set
            {
                if (string.Equals(_version, value, StringComparison.Ordinal)) return;
                _version = value;
                OnPropertyChanged(nameof(Version));
            }
        }

        /// <summary>
        /// Lanza Select con este uso.
        /// </summary>
        public ICommand SelectProductUseCommand => new DelegateCommand(async () => await OnSelect());

        #endregion

        #region Private Methods

        /// <summary>
        /// Sin suscriptores no hace nada.
        /// </summary>
        private async Task OnSelect()
        {
            var select = Select;
            if (select != null)
                await select(this);
        }

        #endregion
    }
}
