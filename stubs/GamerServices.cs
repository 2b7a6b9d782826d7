// Stand-in for Microsoft.Xna.Framework.GamerServices, the Xbox Live sign-in, store and dialog
// services, which MonoGame does not have. The game stays unpaid: nothing here buys it, and only a
// test's own call may set IsTrialMode. Nobody is signed in unless a test signs a gamer in.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public class GuideAlreadyVisibleException : Exception
    {
    }

    public class GamerPrivilegeException : Exception
    {
    }

    public static class Guide
    {
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible { get { return false; } }

        /// <summary>
        /// Prints the box on the console and answers at once with the focus button.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("[Guide] " + title + ": " + text);
            return CompletedResult.Complete(focusButton, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((CompletedResult)result).Value;
        }

        /// <summary>
        /// There is no store here: the request is printed and the game stays a trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Guide] The store was asked for by controller " + player);
        }
    }

    public class Gamer
    {
        public string Gamertag { get; private set; }

        public static List<SignedInGamer> SignedInGamers { get; } = new List<SignedInGamer>();

        internal Gamer(string gamertag)
        {
            Gamertag = gamertag;
        }
    }

    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex { get; private set; }
        public bool IsGuest { get; private set; }
        public bool IsSignedInToLive { get; private set; }

        internal SignedInGamer(string gamertag, PlayerIndex playerIndex, bool isGuest, bool isSignedInToLive) : base(gamertag)
        {
            PlayerIndex = playerIndex;
            IsGuest = isGuest;
            IsSignedInToLive = isSignedInToLive;
        }
    }
}
