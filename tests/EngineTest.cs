using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: a fresh engine, and the game's own statics back at their start values.
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineHost.Reset();
		PauseManager.instance.Resume();
		TimeManager.timeScale = 1f;
		GameStartUp.IAP_ENABLED = false;
	}

	protected static void Frames(int count, float delta = 0.05f)
	{
		for (int i = 0; i < count; i++) EngineHost.Step(delta);
	}

	protected static GameObject Make(string name, string tag = null)
	{
		GameObject g = new GameObject(name);
		if (tag != null) g.tag = tag;
		return g;
	}
}
