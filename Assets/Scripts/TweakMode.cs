/// <summary>
/// Two tweak modes, Simple and Advanced; Simple's underlying value is zero.
/// </summary>
public enum TweakMode {
	Simple,
	Advanced
}
