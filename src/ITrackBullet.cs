/// <summary>
/// Lets a bullet-aware object expose whether a bullet is currently close.
/// </summary>
public interface ITrackBullet
{
    bool bulletIsNear { get; set; }
}
