using Base.Infraestructure.Entities;
using Infraestructure.Base.Repositories.Data;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Términos y condiciones en la base de datos local.
    /// </summary>
    public class TermsRepository : ITermsRepository
    {
        /// <summary>
        /// Identificador local de la aplicación de cemento.
        /// </summary>
        public const string CementApplicationId = "CA31FB0D-EB1A-4D69-B94D-C5971735F656";

        public string GetTermsCemento()
        {
            return LocalDatabase.For<TermsEntity>().Find<TermsEntity>(CementApplicationId)?.Description;
        }

        public void UpsertTerms(TermsEntity terms)
        {
            LocalDatabase.For<TermsEntity>().InsertOrReplace(terms);
        }
    }
}
