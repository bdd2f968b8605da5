/// <summary>
/// Exposes a fixed integer version number as a compile-time constant.
/// </summary>
public class JALDELIX_Version
{
	public const int version = 22;
}
