/// <summary>
/// Enumerates three lens flare style choices: Ghosting, Hollywood and Combined.
/// </summary>
public enum LensflareStyle {
	Ghosting,
	Hollywood,
	Combined,
}
