/// <summary>
/// The free camera's follow: the same follow as SmoothFollow.
/// </summary>
public class SmoothFollowOld : SmoothFollow {
}
