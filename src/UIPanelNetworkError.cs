/// <summary>
/// The network error pop-up: Retry gives Ok, Restart gives Cancel.
/// </summary>
public class UIPanelNetworkError : PanelPopUpHelper {
}
