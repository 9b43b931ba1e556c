/// <summary>
/// Indices of GuiManager.tournaments, in bracket order. Winning one unlocks the next, and the
/// unlock of Multi also opens multiplayer.
/// </summary>
public enum Tournaments {
	Amateur,
	Challenge,
	Stars,
	SuperStars,
	Multi = Challenge
}
