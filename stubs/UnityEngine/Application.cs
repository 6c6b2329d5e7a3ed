// Stand-in for the game engine (UnityEngine): Application (platform, URLs, level loading), Resources and AsyncOperation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation
	{
		/// <summary>
		/// In this stub loading finishes at once, so isDone is always true and progress is always
		/// 1. In Unity both follow the load as it runs.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		const RuntimePlatform DefaultPlatform = RuntimePlatform.WindowsPlayer;
		public static RuntimePlatform platform = DefaultPlatform;
		public static string loadedLevelName { get; internal set; }
		public static readonly List<string> openedURLs = new List<string>();
		public static string lastOpenedURL { get { return openedURLs.Count > 0 ? openedURLs[openedURLs.Count - 1] : null; } }

		/// <summary>
		/// This stub only records the URL, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); }
		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { EngineHost.LoadLevel(name); return new AsyncOperation(); }

		internal static void ResetState()
		{
			platform = DefaultPlatform;
			loadedLevelName = null;
			openedURLs.Clear();
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return EngineHost.LoadPrefab(path); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
