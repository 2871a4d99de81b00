using Selrerix.Mobile.Infrastructure;

namespace Selrerix.Hunt.Droid.Infrastructure;

public static class MobileAppEnvironment
{
    public static Mobile.Infrastructure.AppEnvironment Current
    {
        get
        {
            #if DEBUG
                return AppEnvironment.Test;
            #elif STAGINGCONFIGURATION
                return AppEnvironment.Test;
            #else
                return AppEnvironment.Prod;
            #endif
        }
    }
}
