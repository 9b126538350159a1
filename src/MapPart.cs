/*
 * Map section that, once given a level, adds a connecting line and a level spot to itself. The
 * line is solid for a scored level and dotted otherwise, and the spot alternates sides by level
 * id.
 */
using UnityEngine;

public class MapPart : MonoBehaviour {

	public GameObject spot;
	private GameObject line;

	// Use this for initialization
	void Start () {
		GetComponent<UISprite>().depth = 0;

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void setLevel(Level level)
	{	
		GameObject LinePref;
		if(level.Score >0 )
		{
			LinePref = Resources.Load<GameObject>("Prefabs/Views/Map/line");
		}
		else
		{
			LinePref = Resources.Load<GameObject>("Prefabs/Views/Map/dotLine");
		}

		line = Instantiate(LinePref) as GameObject;
		line.transform.parent = gameObject.transform;
		line.transform.localPosition = new Vector3(0,GetComponent<UISprite>().localSize.y /2 - 10,0);
		line.transform.localScale = Vector3.one;

		// Odd ids mirror the line horizontally, matching the spot's side switch below (x -106 for
		// even ids, 106 for odd ones).
		if(level.Id %2 != 0)
		{
			line.transform.localScale = new Vector3(-1,1,1);
		}

		GameObject SpotPref;
		float spotPosY = GetComponent<UISprite>().localSize.y /2;

		SpotPref = Resources.Load<GameObject>("Prefabs/Views/Map/mapPoint");

		spot = Instantiate(SpotPref) as GameObject;

		MapLevelScript mapLevel = spot.GetComponent<MapLevelScript>();
		mapLevel.Level = level;
		mapLevel.position = mapLevel.Level.Id;


		spot.transform.parent = gameObject.transform;
		spot.transform.localPosition = new Vector3(mapLevel.Level.Id % 2 == 0? -106 : 106,spotPosY,1);
		spot.transform.localScale = Vector3.one;

		if(level.Id != Level.getNextLevel().Id)
		{
			// Random.Range with ints excludes the maximum, so other spots tilt by -10 to 9
			// degrees; the next level stays upright and pops in instead.
			spot.transform.Rotate(0,0,Random.Range(-10,10));
		}
		else
		{
			spot.GetComponent<MapLevelScript>().Pop ();
		}

			
		// Depth 1 draws the line above the section sprite, which Start sets to depth 0.
		line.GetComponent<UISprite>().depth = 1;

		// The last level in Level.Levels has its line hidden.
		if(level.Id == Level.Levels.Count - 1)
		{
			line.gameObject.SetActive(false);
		}

	}
	
}
