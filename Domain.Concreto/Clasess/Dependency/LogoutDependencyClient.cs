/*
 * Implements the logout dependency by clearing two local stores. DeleteAll empties the account
 * repository first and then the order repository, both supplied through the constructor.
 */
using Common.Base.Dependencies.Logout;
using Infraestructure.Concreto.Entities;
using Infraestructure.Concreto.Repositories.Data;


namespace Domain.Concreto.Clasess.Dependency
{
    public class LogoutDependencyClient : ILogoutDependency
    {
        private IAccountRepository _accountRepository;
        private IOrderConcretoRepository _orderConcretoRepository;
        public LogoutDependencyClient(IAccountRepository accountRepository, IOrderConcretoRepository orderConcretoRepository)
        {
            _accountRepository = accountRepository;
            _orderConcretoRepository = orderConcretoRepository;
        }

        /// <summary>
        /// If the account delete throws, the order delete is never reached.
        /// </summary>
        public void DeleteAll()
        {
            _accountRepository.DeleteAll();
            _orderConcretoRepository.DeleteAll();
        }
    }
}
