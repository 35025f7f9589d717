using System.Linq;

namespace DordaVel.model.interfaces
{
    /// <summary>
    /// Represents an *interface* for response from server.
    /// </summary>
    interface OnServerResponse
    {
        /// <summary>
        /// Callback pair: onResponse gets the raw response text, onError a message.
        /// </summary>
        void onResponse(string response);
        void onError(string error);
    }
}
