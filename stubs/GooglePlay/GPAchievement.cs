// Stand-in for a Google Play games achievement.
public class GPAchievement
{
    public string Id;
    public string Name = "";
    public string Description = "";
    public GPAchievementType Type = GPAchievementType.TYPE_STANDARD;
    public GPAchievementState State = GPAchievementState.STATE_REVEALED;
    public int CurrentSteps;
    public int TotalSteps = 1;
}
