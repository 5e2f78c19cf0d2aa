/// <summary>
/// The features whose use PeriodicFeatureTimerCharges counts.
/// </summary>
public enum EPeriodicTimers
{
	Ad_timer,
}
