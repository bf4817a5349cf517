/// <summary>
/// The gameplay screen's bounds; GamePlayScreen holds one and nothing reads it.
/// </summary>
[System.Serializable]
public class ScreenBounds
{
}
