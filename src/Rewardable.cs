/// <summary>
/// Something given a reward scaled by a float percentage.
/// </summary>
public interface Rewardable
{
    void reward(float percentage);
}
