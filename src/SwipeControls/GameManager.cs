using UnityEngine;

namespace SwipeControls
{
	/// <summary>
	/// The game's mode and map marks; Lose shows the lose panel when the player has died.
	/// </summary>
	public class GameManager : MonoBehaviour
	{
		/// <summary>
		/// Resolved lazily by scene search on first access and cached after that.
		/// </summary>
		private static GameManager instance;

		public Transform mapMarksContainer;
		public bool IsAngryAnimal;
		public GameObject losePanel;

		public static GameManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<GameManager>();
				}
				return instance;
			}
		}

		public void Lose()
		{
			losePanel.SetActive(true);
		}
	}
}
