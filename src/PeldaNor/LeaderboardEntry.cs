/*
 * Sets one label's text and colour and returns itself, so the call can chain straight onto
 * Instantiate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
	public class LeaderboardEntry : MonoBehaviour
	{
		[Header("Component")]
		[SerializeField] private Text valueLabel;

		public LeaderboardEntry SetValue(string value, Color color)
		{
			this.valueLabel.text = value;
            this.valueLabel.color = color;
			return this;
		}
	}
}
