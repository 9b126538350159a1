/*
 * Map spot for one level. Assigning Level labels three alternative buttons and activates the one
 * matching the level's state, and Pop plays an appearance animation that chains into a looping
 * float.
 */
using UnityEngine;

public class MapLevelScript : MonoBehaviour {

	public int position;

	public GameObject bucketButton;
	public GameObject playerButton;
	public GameObject spotButton;

	private GameObject activeButton;
	private UITweener tween;

	protected Level level;

	public Level Level
	{
		get { return level; }
		set{
			
			level = value;
			
			// Id is zero-based, so the label is Id+1 padded to two digits: Id 4 shows 05, Id 11
			// shows 12.
			string levelName = (level.Id+1).ToString();
			if(levelName.Length == 1)
				levelName = "0" + levelName;
			
			
			
			bucketButton.transform.FindChild("Label").GetComponent<UILabel>().text = levelName;
			playerButton.transform.FindChild("Label").GetComponent<UILabel>().text = levelName;
			spotButton.transform.FindChild("Label").GetComponent<UILabel>().text = levelName;
			
			
			// The next level to play gets the player button, a scored level the spot button, and
			// any other level the bucket button; the collider is then sized to that button's
			// sprite.
			if(level.Id == Level.getNextLevel().Id)
			{
				activeButton = playerButton;
			}
			else if(level.Score > 0)
			{
				activeButton = spotButton;
			}
			else
			{
				activeButton = bucketButton;
			}
			
			activeButton.SetActive(true);
			
			GetComponent<BoxCollider2D>().size = activeButton.GetComponent<UISprite>().localSize;
		}
	}
	public void Pop()
	{
		activeButton.transform.localScale = Vector3.zero;
		
		tween = TweenScale.Begin(activeButton, 1, new Vector3(1,1,1));
		tween.method = UITweener.Method.EaseInOut;
		
		// Clearing earlier finish callbacks and marking this one oneShot makes Flott run once per
		// Pop, even if Begin returns an existing tweener.
		tween.onFinished.Clear();
		EventDelegate del = new EventDelegate(Flott);
		del.oneShot = true;
		tween.AddOnFinished(del);
	}
	
	public void Flott()
	{
		// Removes the finished scale tween, then bobs the button 10 units up and back every 2
		// seconds without end.
		Destroy(UITweener.current);
		
		Vector3 endPos = activeButton.transform.localPosition;
		endPos.y += 10;
		tween = TweenPosition.Begin(activeButton,2,endPos);
		tween.style = UITweener.Style.PingPong;
		
	}
}
