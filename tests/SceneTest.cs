using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine and save, then lays out the example's hub room.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
	}

	// Lays the room out and runs its first frames: the scripts start and the store answers.
	protected static void Lay(GameVersionManager.EGameVersions version)
	{
		HubRoom.Lay(version);
		Host.Run(0.15f);
	}

	protected static T Find<T>(string name) where T : Component
	{
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	protected static int Saved(GameSaveManager.ESavedIntsTypes type)
	{
		return GameSaveManager.GetPointer().GetIntToSave(type);
	}
}
