/// <summary>
/// Lists what a particle event is: none, an attack or UI.
/// </summary>
public enum ParticleEvent {
	None,
	Attack,
	UI,
}
