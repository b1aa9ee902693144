using UnityEngine;

namespace SyroLio.Core
{
    /// <summary>
    /// T must be the deriving type itself, so the token can hand responders the concrete command.
    /// </summary>
    public abstract class MonoCommand<T> : MonoCommand where T : MonoCommand<T>, new()
    {
        public MonoCommand()
        {
            // The token exists from construction, so responders can be attached before the command
            // finishes.
            AsyncToken = new AsyncToken<T>((T) this);
        }

        public AsyncToken<T> AsyncToken { get; private set; }

        /// <summary>
        /// Sealed so every finish goes through the token: success fires the response, failure fires
        /// the fault.
        /// </summary>
        protected sealed override void OnFinishCommand(bool success = true)
        {
            if (success)
            {
                AsyncToken.FireResponse();
            }
            else
            {

                AsyncToken.FireFault();
            }
        }
    }

}
