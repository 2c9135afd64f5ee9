// Stands in for the PlayFab SDK's error type (PlayFab.PlayFabError) handed to the error callbacks.
namespace PlayFab
{
    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
    }
}
