using System;
using System.Globalization;
using Xamarin.Forms;

namespace LibraryOrder.Concret.ViewModels.Pages.PlaceOrder
{
    /// <summary>
    /// Revisión de los datos antes de enviar el pedido y barra de consumo de la orden de compra.
    /// </summary>
    public partial class ConfirmOrderPageViewModel
    {
        #region Private Methods
        /// <summary>
        /// Revisa lo que el envío necesita. Una carga vacía, que no es un número con punto decimal
        /// o que no es mayor que cero lanza FormatException, que CompleteOrder muestra como "Algunos
        /// valores en la carga son incorrectos."; si el usuario cambió las cargas, su suma debe ser la cantidad del pedido; con orden de
        /// compra habilitada, la orden es obligatoria ("N/A" cuando no aplica). Las observaciones no
        /// se exigen: se envían sin espacios sobrantes.
        /// </summary>
        private void Validate()
        {
            decimal totalLoads = 0;
            foreach (var load in Loads ?? Array.Empty<Domain.LoadViewModel>())
            {
                // Same rule CreateBaseOrder uses to send the loads: invariant culture, decimal
                // point only, so "7,5", "-1" or an empty value are rejected here.
                var loadSize = decimal.Parse(load.LoadSize ?? string.Empty, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
                if (loadSize <= 0)
                    throw new FormatException();
                totalLoads += loadSize;
            }

            // A changed distribution is sent as is, so it must still add up to the quantity
            // ordered.
            var quantity = Convert.ToDecimal(Order.Quantity);
            if (_loadsChanged && totalLoads != quantity)
                throw new Exception(string.Format(CultureInfo.InvariantCulture, "La suma de las cargas ({0:0.##} M³) debe ser igual a la cantidad del pedido ({1:0.##} M³).", totalLoads, quantity));

            Notes = Notes?.Trim();
            PurchaseOrder = PurchaseOrder?.Trim();

            if (EnabledPurchaseOrder && string.IsNullOrEmpty(PurchaseOrder))
                throw new Exception("Ingrese la orden de compra.");
        }

        /// <summary>
        /// Dibuja la barra de consumo de la orden de compra: la parte consumida (done de total) y
        /// el resto como anchos proporcionales, y el porcentaje en el mensaje. Un total de cero o
        /// menos da una barra vacía.
        /// </summary>
        /// <param name="done">Cantidad consumida.</param>
        /// <param name="total">Cantidad inicial de la orden.</param>
        private void SetProgressBar(double done, double total)
        {
            var progress = total > 0 ? Math.Max(0d, Math.Min(1d, done / total)) : 0d;

            ProgressPercent = new GridLength(progress, GridUnitType.Star);
            BackgroundPercent = new GridLength(1d - progress, GridUnitType.Star);
            ProgressOrderPurchaseMessage = string.Format(CultureInfo.InvariantCulture, "Has consumido el {0:0}% de la orden de compra", progress * 100d);
        }
        #endregion
    }
}
