/**
 * 推送类型
 */
public enum PushType
{
    AD,
    Video,
    /// <summary>
    /// Set to 3 explicitly, so AD is 0, Video is 1 and 2 is skipped.
    /// </summary>
    QUARORIOWall = 3,
}
