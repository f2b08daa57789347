/// <summary>
/// Holds a string constant that names a leaderboard.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_experience = "LEADERBOARD_EXPERIENCE_ID";
}
