/*
 * Keeps user-facing Spanish message text as compile-time constants; the one shown refuses an order
 * process when fewer than three hours remain before dispatch.
 */
namespace LibraryShared.Concret.Classes.Statics
{
    public static class ConcreteMessages
    {
        public const string InvalidOrderProcessByTime = "No es posible realizar el proceso debido a que faltan menos "+
                                                        "de 3 horas para el despacho del pedido. Deberá comunicarse a la línea "+
                                                        "01-8000-000-000 o al 300 000 00 00 desde tu celular para más información.";

    }
}
