namespace UnityGameApp
{
	/// <summary>
	/// Receives the swipe directions that SimpleDirectionGestureController recognises.
	/// </summary>
	public interface IDirectionListener
	{
		void onLeft();

		void onRight();

		void onUp();

		void onDown();
	}
}
