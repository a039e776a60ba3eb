/*
 * Gathers the names of navigation targets as string constants, so each page or popup is addressed
 * by one shared name instead of repeated literals.
 */
namespace LibraryShared.Concret.Classes.Statics
{
    /// <summary>
    /// The class is not static, but every member is a const, so values are read through the class
    /// name and no instance is needed.
    /// </summary>
    public class ConcreteNavigationRoutes
    {
        public const string COMPLETED_ORDER = "CompletedOrderPage";
        public const string CONFIRM_ORDER = "ConfirmOrderPage";
        public const string EDIT_ORDER = "EditOrderPage";
        public const string EDITED_ORDER = "EditedOrderPage";
        /// <summary>
        /// Unlike the other entries, this is a path that starts at the root and nests three pages,
        /// so navigating with it builds a whole page chain rather than pushing one page.
        /// </summary>
        public const string MAIN_CONCRET = "/ConcretMainPage/NavigationPage/ConcretContainerPage";
        public const string ORDER_INFORMATION = "OrderInformationPage";
        public const string SELECT_PRODUCT_PAGE = "SelectProductPage";
        /// <summary>
        /// The popup entries from here down to SELECT_STRING point at pages whose names end in
        /// PopupPage.
        /// </summary>
        public const string SELECT_ACCOUNT = "SelectAccountPopupPage";
        public const string SELECT_DATE = "SelectDatePopupPage";
        /// <summary>
        /// This points at a full page, while SELECT_DATE above points at a popup; the two are
        /// different targets.
        /// </summary>
        public const string SELECT_ORDER_DATE = "SelectDatePage";
        public const string SELECT_PRODUCT = "SelectProductPopupPage";
        public const string SELECT_PRODUCT_USE = "SelectProductUsePopupPage";
        public const string SELECT_TIME = "SelectTimePopupPage";
        /// <summary>
        /// The constant name and its value differ: it resolves to the input popup page.
        /// </summary>
        public const string SELECT_INPUT = "InputPopupPage";
        public const string SELECT_STRING = "SelectStringPopupPage";
        public const string ORDERS_TODAY = "OrdersTodayPage";
        public const string FUTURE_ORDERS = "FutureOrdersPage";
        public const string DELIVERED_ORDERS = "DeliveredOrdersPage";
        public const string ORDER_REFERRALS = "OrderReferralsPage";
        public const string LOCATION_INFO = "InfoLocationPage";
        public const string CANCEL_ORDER = "CancelOrderPage";
        public const string CONFIRM_EXISTING_ORDER = "ConfirmOrderExistPage";
        public const string WALLET_DETAIL = "ConcretWalletDetailPage";
        public const string WALLET_ADVANCE = "ConcretWalletAdvancePage";
        public const string WALLET_EXPORT = "ConcretWalletExportPage";
        public const string INVOICES_QUERY = "ConcreteInvoicesQueryPage";
    }
}
