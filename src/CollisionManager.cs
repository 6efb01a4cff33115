using UnityEngine;

/// <summary>
/// Counts the side hits that currently block the player, over all platforms at once: the level
/// scrolls while none is held and stops while any is.
/// </summary>
public class CollisionManager : MonoBehaviour
{
	private int collisionCount;

	public void AddCollision()
	{
		collisionCount++;
	}

	public void SubtractCollision()
	{
		collisionCount--;
	}

	/// <summary>
	/// Main holds the count at 99 while a respawned player waits for a tap, and sets 0 on the tap.
	/// </summary>
	public void SetCollisionCount(int count)
	{
		collisionCount = count;
	}

	public void CheckCollisionStatus()
	{
		Levelbehaviour levelbehaviour = GetComponent<Levelbehaviour>();

		if (collisionCount == 0 && !levelbehaviour.IsMoving) {
			levelbehaviour.StartLevel();
		} else if (collisionCount > 0 && levelbehaviour.IsMoving) {
			levelbehaviour.StopLevel();
		}
	}
}
