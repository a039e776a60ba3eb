using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Domain.Base.Models.Order;
using Infraestructure.Base.Repositories.WS;
using LibraryShared.Classes.Helpers;
using Prism.Commands;
using Xamarin.Forms;

namespace LibraryShared.ViewModels.CustomViews
{
    /// <summary>
    /// Pide a quien usa el control la solicitud de calificación (encuesta, cliente y pedido); el
    /// control le agrega el puntaje elegido.
    /// </summary>
    /// <param name="requestModel">Solicitud que se enviará.</param>
    public delegate void GetRatingRequestHandler(out ScoreRequestModel requestModel);

    /// <summary>
    /// View model del control de calificación (CustomRatingContentView): el usuario elige un
    /// puntaje de 0 a 10 y lo envía al servicio de encuestas.
    /// </summary>
    public class CustomRatingContentViewModel : ViewModelBase
    {
        #region Attributes
        private const int _minScore = 0;
        private const int _maxScore = 10;

        private readonly IScoreExperienceRepository _scoreExperienceRepository;

        private string _token;
        private string _baseUrl;
        private string _endpoint;
        private int? _score;
        private bool _isSent;
        #endregion

        #region Events
        /// <summary>
        /// Se lanza al enviar, para obtener la solicitud a la que se agrega el puntaje.
        /// </summary>
        public event GetRatingRequestHandler GetRatingRequest;
        #endregion

        #region Properties
        /// <summary>
        /// Token con que se llama al servicio.
        /// </summary>
        public string Token
        {
            get => _token;
            set
            {
                if (string.Equals(_token, value, StringComparison.Ordinal)) return;
                _token = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Dirección base del servicio.
        /// </summary>
        public string BaseUrl
        {
            get => _baseUrl;
            set
            {
                if (string.Equals(_baseUrl, value, StringComparison.Ordinal)) return;
                _baseUrl = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Ruta del servicio de encuestas.
        /// </summary>
        public string Endpoint
        {
            get => _endpoint;
            set
            {
                if (string.Equals(_endpoint, value, StringComparison.Ordinal)) return;
                _endpoint = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Puntaje elegido, de 0 a 10; null mientras no se ha elegido.
        /// </summary>
        public int? Score
        {
            get => _score;
            set
            {
                if (_score == value) return;
                _score = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasScore));
            }
        }

        /// <summary>
        /// Indica si ya se eligió un puntaje.
        /// </summary>
        public bool HasScore => Score.HasValue;

        /// <summary>
        /// Indica si la calificación ya se envió; entonces se muestra el agradecimiento.
        /// </summary>
        public bool IsSent
        {
            get => _isSent;
            set
            {
                if (_isSent == value) return;
                _isSent = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Elige el puntaje que llega como parámetro, el texto del número de 0 a 10.
        /// </summary>
        public ICommand SelectScoreCommand { get; }

        /// <summary>
        /// Envía el puntaje elegido.
        /// </summary>
        public ICommand SendCommand { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor de tipo CustomRatingContentViewModel.
        /// <param name="scoreExperienceRepository">Repositorio que envía la calificación.</param>
        /// </summary>
        public CustomRatingContentViewModel(IScoreExperienceRepository scoreExperienceRepository)
        {
            _scoreExperienceRepository = scoreExperienceRepository;
            SelectScoreCommand = new Command<string>(SelectScore);
            SendCommand = new DelegateCommand(async () => await Send());
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Los puntajes fuera de 0 a 10 y los que no son números se ignoran; tras el envío el
        /// puntaje ya no cambia.
        /// </summary>
        private void SelectScore(string parameter)
        {
            if (IsSent) return;
            if (int.TryParse(parameter, out int score) && score >= _minScore && score <= _maxScore)
            {
                Score = score;
            }
        }

        /// <summary>
        /// Pide la solicitud a quien usa el control, le pone el puntaje en Quality y la envía. Si
        /// el servicio falla se muestra el error y se puede volver a enviar.
        /// </summary>
        private async Task Send()
        {
            if (IsBusy || IsSent) return;

            if (!Score.HasValue)
            {
                await DialogsComponent.Alert("Selecciona una calificación de 0 a 10.", "Aceptar");
                return;
            }

            try
            {
                IsBusy = true;

                ScoreRequestModel request = null;
                GetRatingRequest?.Invoke(out request);
                request = request ?? new ScoreRequestModel();
                request.Quality = Score.Value;

                using (LoadingComponent.Show())
                {
                    request.ResponseId = await _scoreExperienceRepository.SetPollExperience(request, BaseUrl, Endpoint, Token);
                }

                IsSent = true;
            }
            catch (Exception ex)
            {
                await ExceptionHelper.Handle(ex, this);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
