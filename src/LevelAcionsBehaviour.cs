/*
 * Handles the editor panel's save, load and new-map actions. Save serialises the current world to
 * XML and asks the user for a target file. Load asks for a file, reads it and hands the text to
 * WorldPresentationManager. The save button is enabled on world recreation and when play stops,
 * and disabled while playing.
 */
using Assets.Scripts.Models;
using UnityEngine;
using UnityEngine.UI;

public class LevelAcionsBehaviour : MonoBehaviour
{
	public Button SaveButton;

	public Button LoadButton;

	public GameObject NewLevelPanel;

	public InputField inputX;

	public InputField inputY;

	public World World
	{
		get { return WorldPresentationManager.Instance.World; }
	}

	private void Start()
	{
		WorldPresentationManager.Instance.WorldRecreated += EnableSaveLoadButtons;

		EditorUiActionsListener.PlayButtonClicked += DisableSaveButton;
		EditorUiActionsListener.StopPlayButtonClicked += EnableSaveButton;

		WorldPresentationManager.Instance.WorldRecreated += EnableSaveButton;
	}

	private void OnDestroy()
	{
		EditorUiActionsListener.PlayButtonClicked -= DisableSaveButton;
		EditorUiActionsListener.StopPlayButtonClicked -= EnableSaveButton;
	}

	private void EnableSaveLoadButtons()
	{
		SaveButton.interactable = true;
		// Unsubscribes itself, so this handler runs only on the first recreation. EnableSaveButton
		// stays subscribed for later ones.
		WorldPresentationManager.Instance.WorldRecreated -= EnableSaveLoadButtons;
	}

	private void DisableSaveButton()
	{
		SaveButton.interactable = false;
	}

	private void EnableSaveButton()
	{
		SaveButton.interactable = true;
	}

	public void SaveClickHandler()
	{
		string levelData = World.ToXml();
		XMLLevelManager.WriteLevelToXml(levelData);
	}

	public void LoadClickHandler()
	{
		// A cancelled dialog gives an empty path, which reads as empty text that is still passed
		// to LoadLevelFromXml.
		string levelDataPath = XMLLevelManager.GetFileFromUser();
		string levelDataText = XMLLevelManager.ReadLevelDataFromFile(levelDataPath);

		Debug.Log("Loading level: " + levelDataPath);
		WorldPresentationManager.Instance.LoadLevelFromXml(levelDataText);
	}

	public void NewMapClick()
	{
		int x;
		// Unparsable input falls back to a 10 by 8 map. For example, "abc" and "12" give 10 by 12.
		// Any parsed value, including zero or negative, is used as is.
		if (!int.TryParse(inputX.text, out x))
		{
			x = 10;
		}
		int y;
		if (!int.TryParse(inputY.text, out y))
		{
			y = 8;
		}
		
		WorldPresentationManager.Instance.GenerateTestLevel(x, y, SpritesProvider.TileSetId);
		
		ShowNewMapPanel(false);
	}

	public void ShowNewMapPanel(bool show)
	{
		NewLevelPanel.SetActive(show);
	}
}
