namespace Infraestructure.Concreto.Repositories.Data
{
    /// <summary>
    /// Pedido de concreto en curso guardado localmente.
    /// </summary>
    public interface IOrderConcretoRepository
    {
        void DeleteAll();
    }
}
