/// <summary>
/// Holds the program's version string as a compile-time constant.
/// </summary>
public class AMMSettings {

    public const string VERSION_NUMBER = "1.7";

}
