/// <summary>
/// Marks controls that HoverFocusFilter hands mouse-wheel messages to while the cursor is over them.
/// </summary>
internal interface FocusableHost
{
}
