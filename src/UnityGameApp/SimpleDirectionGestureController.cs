/*
 * Turns a single-finger swipe into one direction call on the SceneController attached to the same
 * object, which is why SceneController has to implement IDirectionListener.
 */
namespace UnityGameApp
{
	using UnityEngine;
	using UnityEngine.UI;

	public class SimpleDirectionGestureController : MonoBehaviour
	{
		public float minMovement = 150;

		public IDirectionListener directionListener;

		/// <summary>
		/// An x below 0 means no touch has begun; it is reset after each swipe, so one touch makes
		/// at most one call.
		/// </summary>
		private Vector2 touchOrigin = -Vector2.one;

		private void Start()
		{
			this.directionListener = GetComponent<SceneController>();
		}

		private void Update()
		{
			if (Input.touchCount > 0)
			{
				Touch myTouch = Input.touches[0];

				if (myTouch.phase == TouchPhase.Began)
				{
					this.touchOrigin = myTouch.position;
				}
				else if (myTouch.phase == TouchPhase.Ended && this.touchOrigin.x >= 0)
				{
					Vector2 touchEnd = myTouch.position;
					float x = touchEnd.x - this.touchOrigin.x;
					float y = touchEnd.y - this.touchOrigin.y;
					var moveDirection = touchEnd - this.touchOrigin;
					this.touchOrigin.x = -1;

					// Swipes shorter than minMovement pixels are ignored. Otherwise the longer
					// axis wins; for example, (200, -50) is about 206 long and calls onRight.
					if (moveDirection.magnitude < this.minMovement)
					{
						return;
					}

					if (Mathf.Abs(moveDirection.x) > Mathf.Abs(moveDirection.y))
					{
						if (x > 0)
						{
							this.directionListener.onRight();
						}
						else
						{
							this.directionListener.onLeft();
						}
					}
					else
					{
						if (y > 0)
						{
							this.directionListener.onUp();
						}
						else
						{
							this.directionListener.onDown();
						}
					}
				}
			}
		}
	}
}
