/// <summary>
/// The cross-promotion list's position; a new sheet version starts it again at 0.
/// </summary>
public static class AdsKrakenManager {
	public static int index;
}
