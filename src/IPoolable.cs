/// <summary>
/// A component of a pooled object: Reset when the pool takes it back, OnStart when it is reused.
/// </summary>
public interface IPoolable {
	void Reset();
	void OnStart();
}
