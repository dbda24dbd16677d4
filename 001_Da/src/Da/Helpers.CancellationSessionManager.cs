using System;
using System.Globalization;
using System.Threading;

namespace Da
{
    public static partial class Helpers
    {
        /// <summary>A date and time as the program shows them, e.g. "22-Mar-24 16:00".</summary>
        public static string getNiceDateTimeString(DateTime dateTime) =>
            dateTime.ToString("dd-MMM-yy HH:mm", CultureInfo.InvariantCulture);

        public partial class CancellationSessionManager
        {
            public CancellationSessionManager()
            {
                sync = new object();
            }

            /// <summary>Starts a session that <see cref="TryCancelCurrentSession"/> can cancel; disposing of it ends it.</summary>
            public CancellationSession StartCancellationSession()
            {
                var cts = new CancellationTokenSource();
                lock (sync)
                {
                    this.cts = cts;
                }

                return new CancellationSession
                {
                    token = cts.Token,
                    onDispose = Microsoft.FSharp.Core.FuncConvert.FromAction(() =>
                    {
                        lock (sync)
                        {
                            if (this.cts == cts)
                                this.cts = null;
                        }

                        cts.Dispose();
                    })
                };
            }

            /// <summary>Cancels the current session, if any.</summary>
            public void TryCancelCurrentSession()
            {
                lock (sync)
                {
                    cts?.Cancel();
                }
            }
        }
    }
}
