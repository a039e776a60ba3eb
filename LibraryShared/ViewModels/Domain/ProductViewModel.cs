/*
 * Holds one product from a list as bindable text fields plus a nullable quantity, and turns a tap
 * into the Select event. Every setter compares the new value with the stored one and calls
 * OnPropertyChanged only on a real change, so assigning the same data again raises no
 * notifications. The bound SelectProductCommand runs OnSelect, which awaits the subscriber's task,
 * so the page's navigation finishes before the command's async lambda ends.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Commands;

namespace LibraryShared.ViewModels.Domain
{
    /// <summary>
    /// Producto de una lista (productos frecuentes del proyecto o mezclas): los campos de
    /// ProductResponseModel, para mapearlo en ambos sentidos, y el comando que lo elige.
    /// </summary>
    public class ProductViewModel : ViewModelBase
    {
        #region Delegates

        /// <summary>
        /// Se lanza con el producto tocado; la página que lo escucha espera la tarea para navegar.
        /// </summary>
        public delegate Task ProductDelegate(ProductViewModel sender);

        #endregion

        #region Events

        /// <summary>
        /// Producto elegido.
        /// </summary>
        public event ProductDelegate Select;

        #endregion

        #region Fields

        /// <summary>
        /// All string fields start null, so a bound view shows nothing until each property is
        /// assigned.
        /// </summary>
        private string _city;
        private string _code;
        private string _description;
        private string _image;
        private string _name;
        /// <summary>
        /// The price stays text here; no parsing or arithmetic happens in this class.
        /// </summary>
        private string _negotiatedPrice;
        private string _pdf;
        /// <summary>
        /// The only non-text field; null stays distinct from zero.
        /// </summary>
        private decimal? _quantity;
        private string _resistence;
        private string _settlement;
        private string _size;
        private string _top;

        #endregion

        #region Properties

        public string City
        {
            get => _city;
            set
            {
                // Ordinal comparison treats null as equal only to null and counts any difference
                // in case as a change, e.g. setting "abc" over "ABC" notifies.
                if (string.Equals(_city, value, StringComparison.Ordinal)) return;
                _city = value;
                // nameof keeps the notified name tied to the property if it is renamed.
                OnPropertyChanged(nameof(City));
            }
        }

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

        public string Image
        {
            get => _image;
            set
            {
                if (string.Equals(_image, value, StringComparison.Ordinal)) return;
                _image = value;
                OnPropertyChanged(nameof(Image));
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string NegotiatedPrice
        {
            get => _negotiatedPrice;
            set
            {
                if (string.Equals(_negotiatedPrice, value, StringComparison.Ordinal)) return;
                _negotiatedPrice = value;
                OnPropertyChanged(nameof(NegotiatedPrice));
            }
        }

        public string PDF
        {
            get => _pdf;
            set
            {
                if (string.Equals(_pdf, value, StringComparison.Ordinal)) return;
                _pdf = value;
                OnPropertyChanged(nameof(PDF));
            }
        }

        public decimal? Quantity
        {
            get => _quantity;
            set
            {
                // Lifted decimal equality: going from null to 0 is a change and notifies, while
                // going from 1.0 to 1.00 compares equal and does not, even though the scale
                // differs.
                if (_quantity == value) return;
                _quantity = value;
                OnPropertyChanged(nameof(Quantity));
            }
        }

        public string Resistence
        {
            get => _resistence;
            set
            {
                if (string.Equals(_resistence, value, StringComparison.Ordinal)) return;
                _resistence = value;
                OnPropertyChanged(nameof(Resistence));
            }
        }

        public string Settlement
        {
            get => _settlement;
            set
            {
                if (string.Equals(_settlement, value, StringComparison.Ordinal)) return;
                _settlement = value;
                OnPropertyChanged(nameof(Settlement));
            }
        }

        public string Size
        {
            get => _size;
            set
            {
                if (string.Equals(_size, value, StringComparison.Ordinal)) return;
                _size = value;
                OnPropertyChanged(nameof(Size));
            }
        }

        public string Top
        {
            get => _top;
            set
            {
                if (string.Equals(_top, value, StringComparison.Ordinal)) return;
                _top = value;
                OnPropertyChanged(nameof(Top));
            }
        }

        /// <summary>
        /// Lanza Select con este producto.
        /// </summary>
        public ICommand SelectProductCommand => new DelegateCommand(async () => await OnSelect());

        #endregion

        #region Private Methods

        /// <summary>
        /// Sin suscriptores no hace nada.
        /// </summary>
        private async Task OnSelect()
        {
            // Copying the event into a local keeps the null check and the call on the same
            // delegate list if a subscriber leaves in between. With several subscribers, invoking
            // the delegate returns only the last one's task, so only that one is awaited.
            var select = Select;
            if (select != null)
                await select(this);
        }

        #endregion
    }
}
