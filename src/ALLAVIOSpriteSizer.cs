/*
 * Component that removes itself from its object as soon as Start runs.
 */
using UnityEngine;

public class ALLAVIOSpriteSizer : MonoBehaviour
{

	public bool m_RecalcSize768 = false;
	public bool m_RecalcSize720 = false;
	
	
	void Start()
	{
		Destroy (this);
	}

	
	void Update()
	{
	}

}
