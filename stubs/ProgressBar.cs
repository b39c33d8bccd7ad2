// Stand-in for the progress-bar asset that the garage uses: it keeps the bar's value and draws
// nothing.
using UnityEngine;

namespace ProgressBar
{
	public class ProgressBarBehaviour : MonoBehaviour
	{
		public float Value;
	}
}
