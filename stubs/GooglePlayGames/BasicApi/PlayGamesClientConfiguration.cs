// Stands in for the Google Play Games plug-in's client configuration. A plain stand-in: the
// configuration is accepted and changes nothing in the local stand-in (saved games are always on).
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
