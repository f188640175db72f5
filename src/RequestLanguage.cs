/// <summary>
/// The language download, now a UnifiedRequest mode.
/// </summary>
public class RequestLanguage {
}
