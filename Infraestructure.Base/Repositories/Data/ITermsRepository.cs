using Base.Infraestructure.Entities;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Términos y condiciones guardados localmente.
    /// </summary>
    public interface ITermsRepository
    {
        string GetTermsCemento();

        void UpsertTerms(TermsEntity terms);
    }
}
