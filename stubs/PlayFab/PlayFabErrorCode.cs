// Stands in for the PlayFab SDK's error codes (PlayFab.PlayFabErrorCode): those the game checks and those the stand-in server answers.
namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        Unknown,
        ServiceUnavailable,
        NotAuthenticated,
        InvalidParams,
        AccountNotFound,
        InvalidEmailOrPassword,
        EmailAddressNotAvailable,
        NameNotAvailable,
        InvalidFacebookToken,
        LinkedAccountAlreadyClaimed,
        UsersAlreadyFriends,
    }
}
