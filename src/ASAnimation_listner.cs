/// <summary>
/// Told by ASAnimationSequence when the sequence has played to its end.
/// </summary>
public interface ASAnimation_listner
{
	void OnAnimEnded();
}
