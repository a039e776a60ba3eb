/*
 * Lets the user search a list of product uses in a popup and pick one. On navigation every use is
 * fetched once from the product service into AllProductUses and shown in full. OnProductUseChanged
 * then rebuilds the visible ProductUses from that cached list using the ProductUse search text,
 * without calling the service again. Each shown item's Select event leads to ProductUse_Select,
 * which navigates back with the chosen use under "SelectedProductUse".
 */
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Domain.Concreto.Models.Product;
using Domain.Concreto.Services.Product;
using LibraryShared.ViewModels;
using LibraryOrder.Concret.ViewModels.Domain;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Prism.Commands;

namespace LibraryOrder.Concret.ViewModels.Popups.PlaceOrder
{
    public class SelectProductUsePopupPageViewModel : ViewModelBase
    {
        #region --- Fields ---
        private readonly IProductService _productService;
        #endregion

        #region --- Protected properties ---
        protected IMapper _mapper { get; set; }
        #endregion

        #region --- Public properties ---
        /// <summary>
        /// Unfiltered cache filled by LoadData; it stays null until the service call succeeds.
        /// </summary>
        public ICollection<TypeUseResponseModel> AllProductUses { get; set; }
        /// <summary>
        /// Search text used by OnProductUseChanged; matching ignores case and leading or trailing
        /// spaces.
        /// </summary>
        public string ProductUse { get; set; }
        public ICollection<ProductUseViewModel> ProductUses { get; set; }
        #endregion

        #region --- Commands ---
        /// <summary>
        /// Cierra la lista sin elegir uso.
        /// </summary>
        public ICommand CloseCommand => new DelegateCommand(async () => await Close());
        #endregion

        public SelectProductUsePopupPageViewModel(INavigationService navigationService,
            IProductService productService,
            IMapperDependency mapperDependency) : base(navigationService)
        {
            _productService = productService;
            _mapper = mapperDependency.GetMapper();
        }

        #region --- Overrides ---
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            await LoadData();
            base.OnNavigatedTo(parameters);
        }
        #endregion

        #region --- Public Methods ---
        /// <summary>
        /// Does nothing before the data has loaded. With an empty search text every use is shown.
        /// Otherwise a use is kept when its upper-cased Description contains the trimmed,
        /// upper-cased text: " ba " becomes "BA" and matches both "Base" and "Subbase". A
        /// whitespace-only search trims to an empty string, which every description contains, so it
        /// also shows every use.
        /// </summary>
        public void OnProductUseChanged()
        {
            if (AllProductUses == null) return;

            // Built before the filter check so the empty-search case has its list; it is replaced
            // below when a filter applies.
            var viewModels = SetupViewModels(AllProductUses);

            if (!string.IsNullOrEmpty(ProductUse))
            {
                var productUse = from productUseLocal in AllProductUses
                                 where productUseLocal.Description.ToUpper().Contains(ProductUse.ToUpper().Trim())
                                 select productUseLocal;

                viewModels = SetupViewModels(productUse);
            }

            ProductUses = new ObservableCollection<ProductUseViewModel>(viewModels);
        }
        #endregion

        #region --- Private Methods ---
        /// <summary>
        /// Each call creates new item view models and wires their Select event, so every list shown
        /// holds items that lead to ProductUse_Select.
        /// </summary>
        private List<ProductUseViewModel> SetupViewModels(IEnumerable<TypeUseResponseModel> allProductUses)
        {
            var viewModels = _mapper.Map<List<ProductUseViewModel>>(allProductUses);
            viewModels.ForEach((productUse) => { productUse.Select += ProductUse_Select; });
            return viewModels;
        }

        /// <summary>
        /// A failure in the service call is shown as an alert. On the first load it leaves
        /// AllProductUses null, so searching stays inert.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                using (LoadingComponent.Show())
                {
                    var response = await _productService.GetProductCharacteristicsAsync();
                    AllProductUses = response;

                    var viewModels = SetupViewModels(AllProductUses);
                    ProductUses = new ObservableCollection<ProductUseViewModel>(viewModels);
                }
            }
            catch (Exception ex)
            {
                await DialogsComponent.Alert(ex.Message, "Aceptar");
            }
        }

        private async Task Close()
        {
            // Navigates back without parameters, so the caller receives no SelectedProductUse.
            await NavigationService.GoBackAsync();
        }

        private async Task ProductUse_Select(ProductUseViewModel sender)
        {
            // Taps are ignored while a previous selection is still navigating, so only one use is
            // sent back.
            if (IsBusy) return;

            try
            {
                IsBusy = true;

                // The item view model is mapped back to the service model, so the caller receives
                // a TypeUseResponseModel rather than a view model.
                var productUse = _mapper.Map<TypeUseResponseModel>(sender);

                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("SelectedProductUse", productUse);
                await NavigationService.GoBackAsync(parameters);
            }
            catch (Exception ex)
            {
                await DialogsComponent.Alert(ex.Message, "Aceptar");
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
