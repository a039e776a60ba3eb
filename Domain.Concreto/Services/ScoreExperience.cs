/*
 * Sends a customer experience rating in two steps through the score repository. SendScore stores
 * the score in the shared request, sends it, keeps the returned ID as ResponseId, and then asks
 * the UI to show a comment prompt chosen by the score. SendComment later adds the comment text and
 * sends the same request again, clearing it on success. UI feedback goes through optional Action
 * callbacks, and each one is skipped when it is unset. The token from GetTokenCemento is read
 * once, when the service is built.
 */
using System;
using System.Threading.Tasks;
using Constants.Base;
using AutoMapper;
using Domain.Base.Models.Order;
using Infraestructure.Base.Repositories.Data;
using Infraestructure.Base.Repositories.WS;
using Common.Base.Dependencies.Mapper;

namespace Domain.Concreto.Services
{
    public class ScoreExperience : IScoreExperienceConcretoService
    {
        public Action<Exception, string, string, string, string> ShowErrorMessage { get; set; }
        public Action ShowLoader { get; set; }
        public Action HideLoader { get; set; }
        public Action<string> ShowCommentWindow { get; set; }
        public Action ShowConfirmationWindow { get; set; }

        /// <summary>
        /// Score bands: 6 or below, 7 to 8, and anything above 8 each get a different prompt.
        /// </summary>
        private const int scoreMin = 6;
        private const int scoreMediumOne = 7;
        private const int scoreMediumTwo = 8;

        private IScoreExperienceRepository _repository;
        private IMapper _mapper;
        private ScoreRequestModel _scoreRequest;
        private global::Base.Infraestructure.Repositories.Data.ITokenRepository _infoTokenRepository;
        private IUserRepository _userRepo;

        /// <summary>
        /// Read once in the constructor, so a token stored later is not used by this instance.
        /// </summary>
        private string _token = string.Empty;

        public ScoreExperience(
            IScoreExperienceRepository repository,
            global::Base.Infraestructure.Repositories.Data.ITokenRepository infoTokenRepository,
            IUserRepository userRepository,
            IMapperDependency mapperDependency)
        {
            _userRepo = userRepository;
            _repository = repository;
            _mapper = mapperDependency.GetMapper();
            _infoTokenRepository = infoTokenRepository;
            _token = _infoTokenRepository.GetTokenCemento();
        }

        public async Task SendComment(string comment)
        {
            // The comment is written and the confirmation window is shown even when the comment is
            // empty. An empty or null comment then returns without sending, and the request stays
            // in place.
            _scoreRequest.QualityText = comment;
            ShowConfirmationWindow?.Invoke();

            if (string.IsNullOrEmpty(comment))
                return;

            try
            {
                await SendExperienceScore();
                // The request is cleared only after a successful send, so after a failure it is
                // still held.
                _scoreRequest = null;
            }
            catch (Exception e)
            {
                ShowErrorMessage?.Invoke(e, "Cemento - Medición experiencia => SendComment()", "Evento enviar comentarion",
                    $"Date: {DateTime.Now.ToString()}\n\t Order: {_scoreRequest?.ToString()}", $"\n\t Exception: {e.Message}");
            }
        }

        public async Task SendScore(int score)
        {
            // _scoreRequest must already hold a request, because both this method and SendComment
            // write into it without a check.
            _scoreRequest.Quality = score;
            ShowLoader?.Invoke();

            try
            {
                // The returned ID is stored on the request so that the later comment send carries
                // it.
                _scoreRequest.ResponseId = await SendExperienceScore();
                ShowCommentWindow?.Invoke(ValidateScoreComment(score));
            }
            catch (Exception e)
            {
                ShowErrorMessage?.Invoke(e, "Cemento - Medición experiencia => SendScore()", "Evento enviar calificación",
                    $"Date: {DateTime.Now.ToString()}\n\t Order: {_scoreRequest?.ToString()}", $"\n\t Exception: {e.Message}");
            }

            // This call sits outside the try, so the loader is hidden both after success and after
            // a reported error.
            HideLoader?.Invoke();
        }

        private string ValidateScoreComment(int score)
        {
            // Example: a score of 5 or 6 gets the first prompt, 7 or 8 gets the second, and 9 and
            // above fall through to the last prompt.
            if (score <= scoreMin)
                return "Lamentamos que tengas esta opinión \n¿Cómo podríamos mejorar?";
            else if (score >= scoreMediumOne && score <= scoreMediumTwo)
                return "¿Cómo podríamos mejorar para sacar un 10?";

            return "¿Qué destacarías de Mirelor?";
        }

        private async Task<string> SendExperienceScore()
        {
            return await _repository.SetPollExperience(
                _scoreRequest,
                @"https://api.portal.example/",
                "col/concrete/general//api/QualtricsMakeOrder/QualtricsExperience",
                _token);
        }
    }
}
