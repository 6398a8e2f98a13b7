namespace Assets.Scripts.World
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// A piece of the way: its direction and the coins and boxes laid on it.
	/// </summary>
	public class BlockController : MonoBehaviour
	{
		public Direction Direction;

		private readonly List<GameObject> _childs = new List<GameObject>();

		public void AddChild(GameObject child)
		{
			this._childs.Add(child);
		}

		/// <summary>
		/// Destroys the laid objects that are still there.
		/// </summary>
		public void DestroyChilds()
		{
			foreach (GameObject child in this._childs)
			{
				if (child != null)
				{
					Destroy(child);
				}
			}

			this._childs.Clear();
		}
	}
}
