/*
 * Holds one command value and a list of responders, and calls each responder's result or fault
 * handler with that value when FireResponse or FireFault runs. Both are internal, so only code in
 * this assembly can fire the token. While firing, the list is locked: adding or removing a
 * responder from inside a handler only logs a warning and changes nothing, which keeps the loop
 * from seeing the list change under it. A responder added after firing is not called for that
 * earlier firing.
 */
using System;
using System.Collections.Generic;

namespace SyroLio.Core
{
    public class AsyncToken<T>
    {
        private readonly List<Responder<T>> _responders;
        private T _command;
        /// <summary>
        /// True only while a fire loop is running.
        /// </summary>
        private bool _lockResponders;

        public AsyncToken(T command)
        {
            _responders = new List<Responder<T>>();
            _command = command;
        }

        public void AddResponder(Responder<T> responder)
        {
            if (_lockResponders)
            {
                MonoLog.LogWarning(MonoLogChannel.Core, "Add responder on fire response");
            }
            else
            {
                _responders.Add(responder);
            }
        }

        public void RemoveResponder(Responder<T> responder)
        {
            if (_lockResponders)
            {
                MonoLog.LogWarning(MonoLogChannel.Core, "Remove responder on fire response");
            }
            else
            {
                _responders.Remove(responder);
            }
        }

        internal void FireResponse()
        {
            _lockResponders = true;
            // Every responder's result handler runs in order of addition. An exception is logged
            // and the loop moves on to the next responder.
            foreach (var responder in _responders)
            {
                try
                {
                    responder.result(_command);
                }
                catch (Exception e)
                {
                    MonoLog.Log(MonoLogChannel.Exceptions, e, e);
                }
            }
            // Cleared after the loop, so responders can be added and removed again.
            _lockResponders = false;
        }

        /// <summary>
        /// Responders without a fault handler are skipped. An exception from one handler is logged
        /// and the rest still run.
        /// </summary>
        internal void FireFault()
        {
            _lockResponders = true;
            foreach (var responder in _responders)
            {
                if (responder.fault != null)
                {
                    try
                    {
                        responder.fault(_command);
                    }
                    catch (Exception e)
                    {
                        MonoLog.Log(MonoLogChannel.Exceptions, e, e);
                    }
                }
            }
            _lockResponders = false;
        }
    }
}
