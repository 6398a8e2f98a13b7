namespace UnityGameApp
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// The state of one player-type button on the Settings screen.
	/// </summary>
	[RequireComponent(typeof(Button))]
	public class PlayerTypeButtonScript : MonoBehaviour
	{
		public bool IsSelected { get; set; }

		/// <summary>
		/// A locked button can't be clicked.
		/// </summary>
		public bool IsLock
		{
			get { return !this.GetComponent<Button>().interactable; }
			set { this.GetComponent<Button>().interactable = !value; }
		}
	}
}
