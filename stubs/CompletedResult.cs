// Stand-in helper: the result of an Xbox Live call that the stand-ins complete at once.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework
{
    internal class CompletedResult : IAsyncResult
    {
        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get; private set; }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }
        public object Value { get; private set; }

        /// <summary>
        /// Completes at once with the value and calls the callback, as the console would once the
        /// player had answered.
        /// </summary>
        public static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult();
            result.AsyncState = state;
            result.AsyncWaitHandle = new ManualResetEvent(true);
            result.Value = value;
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }
    }
}
