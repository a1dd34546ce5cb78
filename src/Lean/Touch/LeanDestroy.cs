using UnityEngine;

namespace Lean.Touch
{
	// This component allows you to easily destroy a GameObject after a specific amount of seconds
	public class LeanDestroy : MonoBehaviour
	{
		[Tooltip("The amount of seconds remaining before this GameObject gets destroyed")]
		public float Seconds = 1.0f;
		
		protected virtual void Update()
		{
			// Counts scaled time, so a zero time scale pauses the countdown.
			Seconds -= Time.deltaTime;
			
			// A starting value of zero or less destroys on the first Update.
			if (Seconds <= 0.0f)
			{
				DestroyNow();
			}
		}
		
		public void DestroyNow()
		{
			Destroy(gameObject);
		}
	}
}
