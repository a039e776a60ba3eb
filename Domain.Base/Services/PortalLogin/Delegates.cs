namespace Domain.Base.Services.PortalLogin
{
    /// <summary>
    /// Asks the view to navigate to another part of the login flow.
    /// </summary>
    public delegate void RedirectHandler();

    /// <summary>
    /// Asks the view to navigate and show the given message.
    /// </summary>
    public delegate void RedirectAndMessageHandler(string message);

    /// <summary>
    /// Reports a validation message to show to the user.
    /// </summary>
    public delegate void ValidationHandler(string message);

    /// <summary>
    /// Asks the view to show the role request.
    /// </summary>
    public delegate void ShowRequestRoleHandler();

    /// <summary>
    /// Asks the view to show the registration of a new user.
    /// </summary>
    public delegate void ShowRegisterHandler();

    /// <summary>
    /// Asks the view to show the registration of a user that already exists in the portal.
    /// </summary>
    public delegate void ShowRegisterExistingHandler();

    /// <summary>
    /// Asks the view to show the login.
    /// </summary>
    public delegate void ShowLoginHandler();
}
