using System.Collections.Generic;
using Assets.Scripts.Enumerators;
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using Assets.Scripts.DataStructure;
using Assets.Scripts.Models;

public class MouseController : MonoBehaviour {

	/// <summary>
	/// Wywoływany, gdy jest puszczony lewy przycisk myszy
	/// </summary>
	public Action<Tile, EditorActionType> TileClicked; 

	//window pod kamere
	private Vector3 _currFramePosition;
	/// <summary>
	/// Stored after the clicks are handled, so the next frame's drag delta is measured against
	/// where the cursor was.
	/// </summary>
	private Vector3 _lastFramePosition;

	/// <summary>
	/// Highlight dodawany w przypadku w scianie
	/// </summary>
	public GameObject HighlightObject;

	private int _oldHighlightX = -1;
	private int _oldHighlightY = -1;
	
	// Update is called once per frame
	void Update () {
		_currFramePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		_currFramePosition.z = 0;

		UpdateCameraMovement();
		UpdateClick();
		UpdateHighlight();

		_lastFramePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		_lastFramePosition.z = 0;
	}

	/// <summary>
	/// Dodanie brzegu gdy jesteś w scianie
	/// </summary>
	private void UpdateHighlight() {
		// Adding 0.5 before the floor rounds to the nearest cell, which assumes tiles are centred
		// on whole-number coordinates. For example, 2.6 gives 3.
		var mouseX =  Mathf.FloorToInt(_currFramePosition.x + 0.5f);
		var mouseY = Mathf.FloorToInt(_currFramePosition.y + 0.5f);

		if (WorldPresentationManager.Instance.IsOnWorldPosition(mouseX, mouseY)) {
			HighlightObject.SetActive(true);
			// The highlight is moved only when the cell changes.
			if (mouseX != _oldHighlightX || mouseY != _oldHighlightY) {
				HighlightObject.transform.position = new Vector3(mouseX, mouseY, 0);
				_oldHighlightX = mouseX;
				_oldHighlightY = mouseY;
			}
		}
		else {
			HighlightObject.SetActive(false);
		}
	}

	private void UpdateCameraMovement() {
		//Start dragging
		if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2)) {
			_currFramePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			_currFramePosition.z = 0;

			_lastFramePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			_lastFramePosition.z = 0;
		}
		//Dragging
		if (Input.GetMouseButton(1) || Input.GetMouseButton(2)) {
			Vector3 diff = this._lastFramePosition - this._currFramePosition;
			Camera.main.transform.Translate(diff);
		}

		//camera zoom
		Camera.main.orthographicSize -= Camera.main.orthographicSize * Input.GetAxis("Mouse ScrollWheel");
		Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, 3f, 25f);
	}

	private void UpdateClick() {

		// Placing happens on release; clicks over UI elements are ignored.
		if (Input.GetMouseButtonUp(0)) {
			//check if there is an UI element in the way f.e button to place/remove/rotate tiles
			if (EventSystem.current.IsPointerOverGameObject())
				return;

			//Go throught tile list and send click action for given tile if necessary
			//Get tile at mouse-clicked coord
			Tile tile = WorldPresentationManager.Instance
				.GetTileAtWorldCoord(_currFramePosition);
			if (tile != null) {
				if (TileClicked != null) {
					// Left Shift takes priority over Left Alt when both are held.
					if (Input.GetKey(KeyCode.LeftShift)) {
						//Remove tile
						TileClicked.Invoke(tile, EditorActionType.Remove);
					} else if (Input.GetKey(KeyCode.LeftAlt)) {
						//Rotate tile
						TileClicked.Invoke(tile, EditorActionType.Rotate);
					} else {
						//Place tile
						TileClicked.Invoke(tile, EditorActionType.Place);
					}
				}
			}
		}

		
	}
}
