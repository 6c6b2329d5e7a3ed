// Stand-in for the 2D Toolkit plug-in: tk2dTextMesh, a text whose changes show once committed (no font, so only the drawn text is kept).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	[SerializeField] string _text = "";
	public int maxChars = 16;
	string drawnText = "";
	bool dirty = true;

	public string text { get { return _text; } set { _text = value ?? ""; dirty = true; } }

	void Awake() { Commit(); }

	public void Commit() {
		if (!dirty) return;
		drawnText = _text.Length > maxChars ? _text.Substring(0, maxChars) : _text;
		dirty = false;
	}

	public int NumDrawnCharacters() {
		int n = 0;
		foreach (char c in drawnText) if (c != '\n') n++;
		return n;
	}
}
