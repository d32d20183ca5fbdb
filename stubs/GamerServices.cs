// Stand-in for Microsoft.Xna.Framework.GamerServices, XNA's trial, marketplace and sign-in
// services, which MonoGame does not have and which are not rebuilt here. It holds only the
// members that the game calls. The game counts as a trial (unpaid) unless a test's own call
// sets Guide.SimulateTrialMode to false; there is no sign-in service, so nobody is signed in.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }

        bool shown;

        // Nobody can sign in, so a sign-in pane closes on the update after the one that showed it.
        public override void Update(GameTime gameTime)
        {
            if (shown)
                Guide.IsVisible = false;
            shown = Guide.IsVisible;
        }
    }

    public static class Guide
    {
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible { get; internal set; }

        // There is no marketplace: nothing can be bought, so the game stays unpaid.
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            IsVisible = true;
        }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        // Nobody is signed in on any pad.
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public class SignedInGamer : Gamer
    {
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; }
    }
}
