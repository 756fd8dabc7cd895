// Stand-in for the asset store's progress bars: a Value that the game sets and lowers.
using UnityEngine;

namespace ProgressBar
{
	public class ProgressBarBehaviour : MonoBehaviour
	{
		public float Value;

		public void DecrementValue (float amount)
		{
			Value -= amount;
		}
	}

	public class ProgressRadialBehaviour : ProgressBarBehaviour { }
}
