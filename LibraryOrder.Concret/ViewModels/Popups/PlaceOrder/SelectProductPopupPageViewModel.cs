/*
 * Lists the products available for an account in a popup and hands the chosen one back to the page
 * that opened it. On navigation, the account code from the "AccountCode" parameter drives a
 * service query. The results are reduced to code and name, mapped to item view models, and each
 * item's Select event is wired to Product_Select. Choosing an item navigates back with it under
 * "SelectedProduct"; closing navigates back without it.
 */
using Common.Base.Dependencies.Mapper;
using Domain.Concreto.Models.Product;
using Domain.Concreto.Services.Product;
using LibraryShared.ViewModels;
using LibraryShared.ViewModels.Domain;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Prism.Commands;

namespace LibraryOrder.Concret.ViewModels.Popups.PlaceOrder
{
    public class SelectProductPopupPageViewModel : ViewModelBase
    {
        #region --- Fields ---
        private readonly IMapper _mapper;
        private IProductService _productService;
        #endregion

        #region --- Public properties ---
        public ICollection<ProductViewModel> Products { get; set; }
        #endregion

        #region --- Commands ---
        /// <summary>
        /// Cierra la lista sin elegir producto.
        /// </summary>
        public ICommand CloseCommand => new DelegateCommand(async () => await Close());
        #endregion
        public SelectProductPopupPageViewModel(INavigationService navigationService,
            IProductService productService,
            IMapperDependency mapperDependency) : base(navigationService)
        {
            _mapper = mapperDependency.GetMapper();
            _productService = productService;
        }

        #region --- Overrides ---
        /// <summary>
        /// The override must return void, so loading is awaited inside an async void method.
        /// base.OnNavigatedTo runs only after loading finishes or its error has been shown.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            var accountCode = parameters.GetValue<string>("AccountCode");
            await LoadData(accountCode);
            base.OnNavigatedTo(parameters);
        }
        #endregion

        #region --- Private Methods ---
        private async Task LoadData(string accountCode)
        {
            // A call made while another load is running is ignored, so Products keeps the result
            // of the first load.
            if (this.IsBusy) return;

            try
            {
                IsBusy = true;

                using (LoadingComponent.Show())
                {
                    var request = new ProductsMelviraRequestModel() { Country = "COL", ProjectId = accountCode };
                    var response = await _productService.FindProductListMelvira(request);

                    var products = LoadProducts(response);
                    var viewModels = _mapper.Map<List<ProductViewModel>>(products);
                    // Items are subscribed before they are exposed, so a tap on any of them
                    // reaches Product_Select. Products is replaced as a whole, not updated in
                    // place.
                    viewModels.ForEach((product) => { product.Select += Product_Select; });
                    Products = new ObservableCollection<ProductViewModel>(viewModels);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null response reaching LoadProducts, is shown as an
                // alert and leaves Products unchanged.
                await DialogsComponent.Alert(ex.Message, "Aceptar");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task Close()
        {
            await NavigationService.GoBackAsync(null, true, true);
        }

        private async Task Product_Select(ProductViewModel sender)
        {
            // Mapped back to the response model, so the caller receives the same type that
            // LoadProducts builds.
            var product = _mapper.Map<ProductResponseModel>(sender);

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("SelectedProduct", product);
            await NavigationService.GoBackAsync(parameters, true, true);
        }
        #endregion

        /// <summary>
        /// Copies only Code and Name from each service item and drops every other field. An empty
        /// response gives an empty list, and a null response throws when the foreach enumerates it.
        /// </summary>
        private static List<ProductResponseModel> LoadProducts(List<ProductsMelviraResponseModel> response)
        {
            List<ProductResponseModel> responseList = new List<ProductResponseModel>();

            foreach (var item in response)
            {
                responseList.Add(new ProductResponseModel
                {
                    Code = item.Code,
                    Name = item.Name,
                });
            }


            return responseList;
        }
    }
}
