/// <summary>
/// Told by AdsManager when the ad it showed has ended.
/// </summary>
public interface AdsManagerListner
{
	void OnAdShowEnded();
}
