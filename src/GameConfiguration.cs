/// <summary>
/// Returns the star count stored in the current user data.
/// </summary>
public static class GameConfiguration
{
    public static int GetNowUnLockStar()
    {
        return Main.Sington().GetUserData().nowStars;
    }
}
