// Stands in for the Google Play Games plug-in's client configuration. A plain stand-in: the
// configuration is accepted and kept, and changes nothing in the local stand-in.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        bool savedGames;

        PlayGamesClientConfiguration(Builder builder)
        {
            savedGames = builder.SavedGamesEnabled;
        }

        public class Builder
        {
            internal bool SavedGamesEnabled;

            public Builder EnableSavedGames()
            {
                SavedGamesEnabled = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }
        }
    }
}
