/*
 * Builds the editor's palette buttons for floors, props and animated props from the
 * SpritesProvider's current tile set. Each button puts LevelEditorController into the matching
 * build mode and moves one shared highlight onto itself. Start loads tile set 0 and generates the
 * buttons. ChangeTileSet rebuilds them only when the provider reports a change. Every generated
 * button is kept in _buttons so that GenerateButtons can destroy the old ones before rebuilding.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Tylko dla edytora poziomów. Odpowiada za dodawanie przycisków pod odpowiednie tile sety.
/// </summary>
public class LevelEditorUI : SingletonPerSceneMonoBehaviour<LevelEditorUI> {

	/// <summary>
	/// Fetched in Start from the same GameObject, so that object must also carry a
	/// LevelEditorController.
	/// </summary>
	private LevelEditorController _levelEditor;


	/// <summary>
	/// Parent that holds the highlight while no palette button is selected.
	/// </summary>
	public GameObject EditorElements;

	public GameObject TilesTab;
	public GameObject FloorsTab;
	public GameObject PropsTab;
	public GameObject AnimatedProps;

	/// <summary>
	/// A single object reparented onto whichever button was clicked last.
	/// </summary>
	public GameObject ButtonHiglight;

	public Dropdown TileSetIdDropdown;

	public GameObject spriteButtonPrefab;

	/// <summary>
	/// Every instantiated palette button, kept so that ClearButtons can destroy them when the tile
	/// set changes.
	/// </summary>
	private List<GameObject> _buttons = new List<GameObject>();

	// Używane: dodawanie listenerów na przyciski

	void Start() {
		_levelEditor = GetComponent<LevelEditorController>();
		WorldPresentationManager.Instance.WorldRecreated+=WorldRecreatedHandler;

		// Tile set 0 is loaded before generating, so the provider's dictionaries hold its sprites;
		// the returned flag is ignored here.
		SpritesProvider.ChangeTileSet(0);
		GenerateButtons();
	}


	/// <summary>
	/// Tabs 1 to 4 show tiles, floors, props and animated props, one at a time; any other number
	/// leaves the panels unchanged.
	/// </summary>
	public void SwitchToTab(int tab) {
		switch (tab) {
			case 1:
				TilesTab.SetActive(true);
				FloorsTab.SetActive(false);
				PropsTab.SetActive(false);
				AnimatedProps.SetActive(false);
				break;
			case 2:
				TilesTab.SetActive(false);
				FloorsTab.SetActive(true);
				PropsTab.SetActive(false);
				AnimatedProps.SetActive(false);
				break;
			case 3:
				TilesTab.SetActive(false);
				FloorsTab.SetActive(false);
				PropsTab.SetActive(true);
				AnimatedProps.SetActive(false);
				break;
			case 4:
				TilesTab.SetActive(false);
				FloorsTab.SetActive(false);
				PropsTab.SetActive(false);
				AnimatedProps.SetActive(true);
				break;
		}
	}

	private void GenerateFloorButtons() {
		foreach (var floorSprite in SpritesProvider.FloorSprites) {
			GameObject newButton = Instantiate(spriteButtonPrefab);
			// The button goes into the ScrollRect's content so it scrolls; false keeps the
			// prefab's local layout instead of its world position.
			newButton.transform.SetParent(FloorsTab.GetComponent<ScrollRect>().content.transform, false);
			newButton.GetComponent<Image>().sprite = floorSprite.Value;
			// The lambda below captures this key, so each button selects its own floor sprite.
			string sName = floorSprite.Key;
			newButton.GetComponent<Button>().onClick.AddListener(() => {
				_levelEditor.SetBuildMode_Floor(sName);
				SetHiglightParent(newButton.transform);
			});
			_buttons.Add(newButton);
		}
	}

	private void GeneratePropsButtons() {
		foreach (var sharedSprite in SpritesProvider.SharedProps) {
			GameObject newButton = GeneratePropButton(sharedSprite.Value);
			string sName = sharedSprite.Key;
			newButton.GetComponent<Button>().onClick.AddListener(() => { _levelEditor.SetBuildMode_Props(sName); SetHiglightParent(newButton.transform); });
			this._buttons.Add(newButton);
		}
		// Shared props are generated before the tile set's own props, and both go to the props
		// tab.
		foreach (var propsSprite in SpritesProvider.PropsSprites) {
			GameObject newButton = GeneratePropButton(propsSprite.Value);
			string sName = propsSprite.Key;
			newButton.GetComponent<Button>().onClick.AddListener(() => { _levelEditor.SetBuildMode_Props(sName); SetHiglightParent(newButton.transform); });
			_buttons.Add(newButton);
		}
	}

	/// <summary>
	/// Creates, parents and skins a props-tab button; the caller adds it to _buttons.
	/// </summary>
	private GameObject GeneratePropButton(Sprite sprite) {
		GameObject newButton = Instantiate(spriteButtonPrefab);
		newButton.transform.SetParent(PropsTab.GetComponent<ScrollRect>().content.transform, false);
		newButton.GetComponent<Image>().sprite = sprite;
		newButton.GetComponent<Button>().onClick.AddListener(() => { _levelEditor.SetBuildMode_Props(sprite.name); SetHiglightParent(newButton.transform); });
		return newButton;
	}

	/// <summary>
	/// Called from every palette button; reparenting with false places the highlight in the
	/// button's local space.
	/// </summary>
	public void SetHiglightParent(Transform transform) {
		ButtonHiglight.SetActive(true);
		ButtonHiglight.transform.SetParent(transform, false);
	}

	/// <summary>
	/// Parks the highlight before ClearButtons runs, so destroying a button does not destroy the
	/// highlight with it.
	/// </summary>
	private void DisableButtonHiglight() {
		ButtonHiglight.transform.SetParent(EditorElements.transform, false);
		ButtonHiglight.SetActive(false);
	}

	private void GenerateAnimatedPropsButtons() {
		foreach (var sprite in SpritesProvider.AnimatedObjects) {
			string sBuildName = sprite.Key;
			GenerateAnimatedPropButton(sprite.Value, sBuildName);
		}
		foreach (var sprite in SpritesProvider.SharedaAnimatedObjects) {
			string sBuildName = sprite.Key;
			GenerateAnimatedPropButton(sprite.Value, sBuildName);
		}
	}

	private void GenerateAnimatedPropButton(GameObject prefab, string spriteBuildName) {
		// The button is an instance of the prop prefab itself, converted into UI below.
		GameObject newButton = Instantiate(prefab);		
		newButton.transform.SetParent(AnimatedProps.GetComponent<ScrollRect>().content.transform, false);

		// Each SpriteRenderer is swapped for an Image showing the same sprite, and its anchors are
		// stretched from (0,0) to (1,1) to fill the parent rect.
		foreach (SpriteRenderer sprite in newButton.GetComponentsInChildren<SpriteRenderer>()) {
			Image newSprite = sprite.gameObject.AddComponent<Image>();
			newSprite.sprite = sprite.sprite;
			sprite.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
			sprite.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
			// Destroys only the SpriteRenderer component, not its GameObject.
			Destroy(sprite);
		}

		// A prefab with a Light gets a root Image tinted in the light's colour.
		if (newButton.GetComponentInChildren<Light>() != null) {
			newButton.AddComponent<Image>().color = newButton.GetComponentInChildren<Light>().color;
		}

		// Button and LayoutElement are added so the converted prefab is clickable and sits in the
		// scroll layout.
		Button btn = newButton.AddComponent<Button>();
		newButton.AddComponent<LayoutElement>();
		btn.onClick.AddListener(() => {
			_levelEditor.SetBuildMode_Props(spriteBuildName);
			SetHiglightParent(newButton.transform);
		});
		_buttons.Add(newButton);
	}

	public void ChangeTileSet(int i) {
		//usuwanie poprzednich przycisków
		if (SpritesProvider.ChangeTileSet(i)) {
			GenerateButtons();
			//nadpisujemy stary atlas przez nowy
			if (TileSetIdChanged != null) {
				TileSetIdChanged.Invoke(i);
				WorldPresentationManager.Instance.ChangeWorldTileSetId(i);
			}	
		}
	}

	private void WorldRecreatedHandler() {
		// Keeps the dropdown showing the tile set of the newly created world.
		TileSetIdDropdown.value = WorldPresentationManager.Instance.World.TilesetId;
	}

	private void GenerateButtons() {
		// Order matters: the highlight is parked first, then the old buttons are destroyed, then
		// the three groups are rebuilt.
		DisableButtonHiglight();
		ClearButtons();
		GenerateFloorButtons();
		GeneratePropsButtons();
		GenerateAnimatedPropsButtons();
	}

	private void ClearButtons() {
		foreach (GameObject button in _buttons) {
			Destroy(button);
		}
		_buttons.Clear();
	}


	/// <summary>
	/// Raised with the new tile set index after a successful change.
	/// </summary>
	public event Action<int> TileSetIdChanged; 

}
