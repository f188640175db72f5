/// <summary>
/// The balance sheet download, now a UnifiedRequest mode.
/// </summary>
public class RequestBalance {
}
