// Stands in for Google Play services' Android binding types (Com.Google.Android.Gms.*) that the
// plug-in fragments in src/Com only name. Plain stand-ins: bare declarations.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class GoogleApiClient
    {
    }

    public class PendingResult<R>
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
