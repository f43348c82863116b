/*
 * An app-state client whose load and update calls always throw NotImplementedException carrying
 * the message given at construction.
 */
namespace GooglePlayGames.Native {
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;

    internal class UnsupportedAppStateClient : AppStateClient {
        private readonly String mMessage;

        internal UnsupportedAppStateClient(String message) {
            mMessage = Misc.CheckNotNull(message);
        }

        /// <summary>
        /// The listener is never called, because the exception is thrown first.
        /// </summary>
        public void LoadState(int slot, OnStateLoadedListener listener) {
            throw new NotImplementedException(mMessage);
        }

        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener) {
            throw new NotImplementedException(mMessage);
        }
    }
}
