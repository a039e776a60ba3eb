using System;
using System.Threading.Tasks;

namespace Domain.Concreto.Services
{
    /// <summary>
    /// Calificación de la experiencia del cliente con el módulo de concreto.
    /// </summary>
    public interface IScoreExperienceConcretoService
    {
        Action<Exception, string, string, string, string> ShowErrorMessage { get; set; }

        Action ShowLoader { get; set; }

        Action HideLoader { get; set; }

        Action<string> ShowCommentWindow { get; set; }

        Action ShowConfirmationWindow { get; set; }

        Task SendComment(string comment);

        Task SendScore(int score);
    }
}
