/*
 * Registers the concrete module's pages with Prism so that navigation strings can name them. They
 * are grouped as container pages, order placement, order modification, wallet status and
 * complaints. Each page's class name becomes its navigation key, so renaming a page class changes
 * the string that must be used to reach it.
 */
using LibraryBase.Concret.ViewModels;
using LibraryBase.Concret.Views.Pages.Navigation;
using LibraryOrder.Concret.ViewModels.Pages.PlaceOrder;
using LibraryShared.Concret.ViewModels.Pages.Complaints;
using LibraryShared.Concret.ViewModels.Pages.MyQueries;
using LibraryShared.Concret.ViewModels.Pages.MyQueries.WalletStatus;
using LibraryShared.Concret.Views.Pages.MyQueries;
using LibraryShared.Concret.Views.Pages.MyQueries.WalletStatus;
using LibraryShared.Concret.Views.Pages.Complaints;
using LibraryOrder.Concret.ViewModels.Popups.PlaceOrder;
using LibraryOrder.Concret.Views.Pages.PlaceOrder;
using LibraryOrder.Concret.Views.Popups.PlaceOrder;
using Prism.Ioc;

namespace LibraryBase.Concret.Settings
{
    /// <summary>
    /// Registra las páginas del módulo para la navegación por nombre.
    /// </summary>
    public static class PagesConcretContainer
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            // No view model is given, so Prism's naming convention decides whether one is
            // attached.
            containerRegistry.RegisterForNavigation<ConcretMainPage>();
            // Pairing the page with its view model fixes which view model Prism creates and sets
            // as the binding context, whatever the naming convention would pick.
            containerRegistry.RegisterForNavigation<ConcretContainerPage, ConcretContainerPageViewModel>();

            //Place order
            containerRegistry.RegisterForNavigation<SearchProductPage, SearchProductPageViewModel>();
            containerRegistry.RegisterForNavigation<SelectProductPage, SelectProductPageViewModel>();
            containerRegistry.RegisterForNavigation<OrderInformationPage, OrderInformationPageViewModel>();
            // Popup pages are registered the same way as full pages, so they are also reached by
            // name.
            containerRegistry.RegisterForNavigation<SelectProductPopupPage, SelectProductPopupPageViewModel>();
            containerRegistry.RegisterForNavigation<SelectProductUsePopupPage, SelectProductUsePopupPageViewModel>();
            containerRegistry.RegisterForNavigation<SelectDatePopupPage, SelectDatePopupPageViewModel>();
            containerRegistry.RegisterForNavigation<SelectTimePopupPage, SelectTimePopupPageViewModel>();
            containerRegistry.RegisterForNavigation<SelectDatePage, SelectDatePageViewModel>();
            containerRegistry.RegisterForNavigation<ConfirmOrderPage, ConfirmOrderPageViewModel>();
            containerRegistry.RegisterForNavigation<CompletedOrderPage, CompletedOrderPageViewModel>();
            containerRegistry.RegisterForNavigation<CustomSelectPopUpPage, CustomSelectPopUpPageViewModel>();

            //Modify order
            containerRegistry.RegisterForNavigation<EditOrderPage>();
            // This page is paired explicitly. The EditOrderPage registered above is left to the
            // naming convention.
            containerRegistry.RegisterForNavigation<EditedOrderPage, EditedOrderPageViewModel>();

            //Wallet status
            containerRegistry.RegisterForNavigation<ConcretMyQueriesPage, ConcretMyQueriesPageViewModel>();
            // The wallet pages are registered under their Concret names, each paired with the
            // module's own view model.
            containerRegistry.RegisterForNavigation<ConcretWalletDetailPage, ConcretWalletDetailPageViewModel>();
            containerRegistry.RegisterForNavigation<ConcretWalletAdvancePage, ConcretWalletAdvancePageViewModel>();
            containerRegistry.RegisterForNavigation<ConcretWalletExportPage, ConcretWalletExportPageViewModel>();

            //Complaints
            containerRegistry.RegisterForNavigation<ConcreteComplaintConsultPage, ConcreteComplaintConsultPageViewModel>();
            // Both complaint pages use the Concrete spelling, which any navigation string must
            // match exactly.
            containerRegistry.RegisterForNavigation<ConcreteNewComplaintPage, ConcreteNewComplaintPageViewModel>();
        }
    }
}
