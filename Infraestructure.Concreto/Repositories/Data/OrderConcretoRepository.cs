/*
 * Clears the order in progress, which lives in the user preferences under ORDER_INFORMATION.
 */
using Common.Base.Dependencies.Preferences;
using Constants.Base;

namespace Infraestructure.Concreto.Repositories.Data
{
    /// <summary>
    /// El pedido en curso se guarda en las preferencias (ORDER_INFORMATION).
    /// </summary>
    public class OrderConcretoRepository : IOrderConcretoRepository
    {
        private readonly IUserPreferencesDependency _userPreferences;

        public OrderConcretoRepository(IUserPreferencesDependency userPreferences)
        {
            _userPreferences = userPreferences;
        }

        public void DeleteAll()
        {
            // The key is overwritten with an empty string, not removed, so readers must treat an
            // empty value as no order.
            _userPreferences.StoreStringValue(GlobalConfig.ORDER_INFORMATION, string.Empty);
        }
    }
}
