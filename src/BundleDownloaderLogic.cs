using UnityEngine;

public class BundleDownloaderLogic : MonoBehaviour
{
	bool	m_SceneLoadStarted = false;
	
	// Use this for initialization
	void Start ()
	{
	}
}
