/*
 * Builds the scrollable level map at start by stacking one section per level upward from y -395:
 * the floor for level 0, otherwise a random section that never repeats the previous one. A header
 * caps the stack, and the background is filled in behind it. posY is the running top edge shared
 * by placePart and createBack, so the background must be built after all sections. Clicks on
 * playable spots, and a delayed automatic open of the first level, dispatch PRESS_LEVEL with the
 * Level. activeTouch locks or unlocks the map.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

using Branono;
using System;
using Newtonsoft.Json;

using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.api;

public class MapView : EventView {

	public const string PRESS_LEVEL = "MapView.pressLevel";
	private List<GameObject> spots;
	private float posY = -395f;
	private int currentLevel = 1;
	private int nbParts = 4;

	protected override void Start() {
		AudioEngine.Instance.PlayMusic("Sounds/Bgm/1 music map",true, 1);
		
		GameObject FloorPref = Resources.Load<GameObject>("Prefabs/Views/Map/map_floor");
		GameObject HeaderPref = Resources.Load<GameObject>("Prefabs/Views/Map/map_header");
		GameObject Part1Pref = Resources.Load<GameObject>("Prefabs/Views/Map/map_part_1");
		GameObject Part2Pref = Resources.Load<GameObject>("Prefabs/Views/Map/map_part_2");
		GameObject Part3Pref = Resources.Load<GameObject>("Prefabs/Views/Map/map_part_3");
		GameObject Part4Pref = Resources.Load<GameObject>("Prefabs/Views/Map/map_part_4");
		posY = -395.0f;
		spots = new List<GameObject>();
		int lastPart = 0;
		foreach(KeyValuePair<string,Level> pair in Level.Levels)
		{
			if(pair.Value.Id == 0)
			{
				placePart(FloorPref,pair.Value);
			}
			else
			{
				// Redrawing until the number differs from lastPart keeps adjacent sections
				// different; lastPart starts at 0, so the first pick is never redrawn.
				int partNumber = UnityEngine.Random.Range(1,nbParts);
				while(partNumber == lastPart)
				{
					partNumber = UnityEngine.Random.Range(1,nbParts);
				}
				lastPart = partNumber;
				switch (partNumber) {
				case 1:
					placePart(Part1Pref,pair.Value);
					break;
				case 2:
					placePart(Part2Pref,pair.Value);
					break;				
				case 3:
					placePart(Part3Pref,pair.Value);
					break;
				case 4:
					placePart(Part4Pref,pair.Value);
					break;
				default:
					placePart(Part1Pref,pair.Value);
					break;
				}

			}
		}
		placePart(HeaderPref);
		updateLevels();

		createBack ();

		// Only while the first level is still the next to play does the level popup open by
		// itself, two seconds after start.
		if(Level.getNextLevel().Id == 0)
		{
			Invoke("showLevelPopup",2);
		}
	}

	void showLevelPopup()
	{
		dispatcher.Dispatch(PRESS_LEVEL,Level.getNextLevel());
	}

	void createBack()
	{
		float posBackY = -76.0f;
		
		GameObject BackBasePref = Resources.Load<GameObject>("Prefabs/Views/Map/Backs/backBase");
		
		GameObject go = Instantiate(BackBasePref) as GameObject;
		go.transform.parent = gameObject.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = new Vector3(0,posBackY,0);

		posBackY += go.GetComponent<BoxCollider2D>().size.y;

		int backNumber = 1;

		// Backs stack upward from -76, each raised by its collider height, until they pass 76
		// beyond the last section's top; with posY 1200, filling stops once posBackY reaches 1276.
		while(posBackY < posY + 76)
		{
			GameObject BackPref = Resources.Load<GameObject>("Prefabs/Views/Map/Backs/back"+backNumber);
			
			GameObject newPart = Instantiate(BackPref) as GameObject;
			newPart.transform.parent = gameObject.transform;
			newPart.transform.localScale = Vector3.one;
			newPart.transform.localPosition = new Vector3(0,posBackY,0);
			posBackY += newPart.GetComponent<BoxCollider2D>().size.y;
			
			backNumber++;
			// Background pieces cycle back1, back2, back3, then return to back1, because backNumber
			// resets on reaching nbParts (4).
			if(backNumber == nbParts)
				backNumber = 1;
		}
	}
	private void placePart(GameObject prefab, Level level = null)
	{
		GameObject newPart = Instantiate(prefab) as GameObject;
		newPart.transform.parent = gameObject.transform;
		newPart.transform.localScale = Vector3.one;
		newPart.transform.localPosition = new Vector3(0,posY,0);
		// Sections overlap by 5 units: a 300-high section placed at -395 puts the next one at
		// -100.
		posY += newPart.GetComponent<UISprite>().localSize.y - 5 ;

		MapPart part = newPart.GetComponent<MapPart>();

		if(level != null && part != null)
		{
			part.setLevel(level);
			if(Level.getNextLevel() != null)
			{
				// Only levels already scored or the next to play get a click handler, so later
				// spots can't be opened.
				if(level.Score > 0 || level.Id == Level.getNextLevel().Id)
				{
					UIEventListener.Get(part.spot).onClick += LevelButtonClick;

				}
				
				// When the next level's id is above 3, the scroll view moves by its own y minus
				// 128 per level below that id; id 5 subtracts 512.
				if(Level.getNextLevel().Id > 3 && level.Id == Level.getNextLevel().Id)
				{
					GetComponent<UIScrollView>().MoveRelative(new Vector3(0,
						GetComponent<UIScrollView>().transform.position.y 
						- 128 * (Level.getNextLevel().Id-1)));
				}
				if(level.Id == Level.getNextLevel().Id)
				{
					placeElements(newPart);
				}
				
			}
		}
	}

	public void placeElements(GameObject go)
	{
	}

	public void updateLevels()
	{
		Level nextLevel = Level.getNextLevel();

		foreach(GameObject go in spots )
		{
			Level level = go.GetComponent<MapLevelScript>().Level;
			// A spot stays visible only if its level has a score or is the next level.
			go.gameObject.SetActive(level.Score != 0 || level == nextLevel);
		}
	}

	public void LevelButtonClick(GameObject go)
	{
		// Cancels the pending automatic popup so that a click during the first two seconds doesn't
		// open the level twice.
		CancelInvoke("showLevelPopup");
		dispatcher.Dispatch(PRESS_LEVEL, go.GetComponent<MapLevelScript>().Level);
	}

	public void activeTouch(bool active)
	{
		// Disabling the scroll view as well as the colliders stops both dragging and taps outside
		// popups.
		GetComponent<UIScrollView>().enabled = active;
		
		
		foreach(BoxCollider2D bc2D in GetComponentsInChildren<BoxCollider2D>())
		{
			if(!bc2D.GetComponentInParent<BasePopupView>())
			{
				bc2D.enabled = active;
			}
		}
	}
}
