using UnityEngine;

namespace Lean.Touch
{
	/// <summary>This component rotates the current GameObject to the specified delta/direction on screen.</summary>
	[ExecuteInEditMode]
	public class LeanCanvasArrow : MonoBehaviour
	{
		/// <summary>The current angle</summary>
		[Tooltip("The current angle")]
		public float Angle;
		
		/// <summary>This method will rotate the current GameObject to the specified delta/direction on screen.</summary>
		public void RotateToDelta(Vector2 delta)
		{
			// Atan2(x, y) measures clockwise from screen up, so a delta of (1, 0) gives 90.
			Angle = Mathf.Atan2(delta.x, delta.y) * Mathf.Rad2Deg;
		}
		
		protected virtual void Update()
		{
			// Euler Z turns counterclockwise, so the angle is negated.
			transform.rotation = Quaternion.Euler(0.0f, 0.0f, -Angle);
		}
	}
}
