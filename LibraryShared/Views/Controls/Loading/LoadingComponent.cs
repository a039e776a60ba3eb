using System;
using Prism.Common;
using Xamarin.Forms;

namespace LibraryShared.Views.Controls.Loading
{
    /// <summary>
    /// Indicador de carga: marca ocupada la página en pantalla mientras dura el bloque using.
    /// </summary>
    public class LoadingComponent : IDisposable
    {
        private Page _page;

        public IDisposable Show()
        {
            _page = PageUtilities.GetCurrentPage(Application.Current.MainPage);
            if (_page != null)
            {
                _page.IsBusy = true;
            }
            return this;
        }

        public void Dispose()
        {
            if (_page != null)
            {
                _page.IsBusy = false;
                _page = null;
            }
        }
    }
}
