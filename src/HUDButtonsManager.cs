using UnityEngine;

/// <summary>
/// Shows and hides HUD buttons.
/// </summary>
public class HUDButtonsManager : MonoBehaviour
{
	/// <summary>
	/// Switches every renderer under the transform, the transform's own included.
	/// </summary>
	public static void SetRendered(Transform root, bool rendered)
	{
		Component[] renderers = root.GetComponentsInChildren(typeof(Renderer));
		for (int i = 0; i < renderers.Length; ++i)
		{
			((Renderer)renderers[i]).enabled = rendered;
		}
	}
}
