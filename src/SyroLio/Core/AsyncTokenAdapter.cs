/*
 * Presents a StateCommand's async token as an AsyncToken of another type. It subscribes to the
 * command's token and passes each success or fault on to its own responders.
 */
namespace SyroLio.Core
{
    public sealed class AsyncTokenAdapter<TSource, TDestination> : AsyncToken<TDestination>
    where TSource : StateCommand
    where TDestination : class
    {
        /// <summary>
        /// The as-cast yields null when the command is not a TDestination, so responders then
        /// receive null.
        /// </summary>
        public AsyncTokenAdapter(TSource command) : base(command as TDestination)
        {
            command.AsyncToken.AddResponder(new Responder<StateCommand>(OnSuccess, OnFault));
        }

        void OnSuccess(StateCommand command)
        {
            FireResponse();
        }

        void OnFault(StateCommand command)
        {
            FireFault();
        }
    }
}
