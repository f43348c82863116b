// Stand-in for the Google Play Games plug-in: the types that the project's plug-in files name,
// declared with the members they use; nothing in the game runs them.
using System;

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener { }

	public interface AppStateClient
	{
		void LoadState(int slot, OnStateLoadedListener listener);
		void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }

	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface ISavedGameMetadata { }
}

namespace GooglePlayGames.OurUtils
{
	public static class Misc
	{
		public static T CheckNotNull<T>(T value)
		{
			if (value == null) { throw new ArgumentNullException(); }
			return value;
		}
	}
}
