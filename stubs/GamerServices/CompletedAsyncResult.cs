// Part of the stand-in for Microsoft.Xna.Framework.GamerServices: the IAsyncResult of a
// Guide or profile call, which here always completes at once.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    sealed class CompletedAsyncResult : IAsyncResult
    {
        public object Result { get; private set; }
        public object AsyncState { get; private set; }

        public WaitHandle AsyncWaitHandle
        {
            get { return new ManualResetEvent(true); }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }

        /// <summary>
        /// Makes a completed result and calls the callback with it.
        /// </summary>
        public static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            CompletedAsyncResult result = new CompletedAsyncResult();
            result.Result = value;
            result.AsyncState = state;
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }
    }
}
