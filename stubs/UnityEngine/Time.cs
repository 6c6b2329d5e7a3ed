// Stand-in for the game engine (UnityEngine): Time, advanced by EngineHost.Step.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
			frameCount++;
		}

		internal static void ResetState()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
