using System.Collections;
using UnityEngine;

/// <summary>
/// A room animation. It plays for m_Length seconds of game time, then tells its listener.
/// </summary>
public class ASAnimationSequence : MonoBehaviour
{
	public float m_Length = 1.0f;

	public void StartAnimations(ASAnimation_listner listner)
	{
		StartCoroutine(Play(listner));
	}

	IEnumerator Play(ASAnimation_listner listner)
	{
		InformationExchanger.GetPointer().Log("Animation " + name + " plays");
		yield return new WaitForSeconds(m_Length);
		listner.OnAnimEnded();
	}
}
