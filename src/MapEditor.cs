using Assets.Scripts.Enumerators;
using Assets.Scripts.Models;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tylko w LevelEditor. Obsługuje wygląd "świata" czyli nawet gdy nie gramy
/// odpowiada za ucięcie podłogi itd
/// Dodatkowo zbiera parametry z "building mode" i odpowiednio wpuszcza do odpowiedniej klasy
/// 
/// Nasłuchuje informacji z world, potrzebne do dodawania elementów do pracy
/// </summary>
public class MapEditor : MonoBehaviour {

	[SerializeField]
	private WorldPresentationManager _worldPresentationManager;

	private Assets.Scripts.Models.World _world;

	void Start() {
		if (_worldPresentationManager == null) {
			_worldPresentationManager = WorldPresentationManager.Instance;
		}

		RegisterCallbacks();
	}

	private void RegisterCallbacks() {
		//Mam taką dziwna sytuacje, ze world nie zostanie stworzony, przed subskrypcja eventu rejestracji,
		//dlatego daje sprawdzanie czy swaitm istnieje. 
		//NIe mozna zainicjalizować swiata na bieżąco, ponieważ w przypadku cofania do stanu startowego świat będzie musiał zostac stworzony od nowa.
		_worldPresentationManager.WorldRecreated += WorldRecreatedHandler;
		// If the world already exists, the handler is run at once, since its event was missed.
		// Otherwise it runs when the world is recreated.
		if (_worldPresentationManager.WorldReady) {
			WorldRecreatedHandler();
		}
	}

	/// <summary>
	/// This runs again for each recreated world and subscribes to the new World instance;
	/// subscriptions on a previous World are left as they are.
	/// </summary>
	private void WorldRecreatedHandler() {
		_world = _worldPresentationManager.World;
		_world.TilePlaced += PlaceTileHandler;
		_world.TileRemoved += RemoveTileHandler;
		_world.PropRemoved += PropRemovedHandler;
		_world.PropPlaced += PropPlacedHandler;
		_world.PropChanged += PropChangedHandler;

		// wyższa klasa dostaje od razu informacje o wszystkich
		_world.TilePlaced += tile => {
			if (tile.Type == TileType.Wall) {
				RefreshWalls(tile.GetNeighbourTiles());
			}
		};
    	_world.FloorChanged += FloorChanged;
    	// PropChanged was already subscribed above, so this handler now runs twice for each
    	// change.
    	_world.PropChanged += PropChangedHandler;
	}



	//Odpowienie dla wywołania klasy tworzacej tile game object
	private void PlaceTileHandler(Tile tile) {
		TileBehaviourBase tileBehaviour = TileFactory.CreateTileBehaviour(tile, _worldPresentationManager.World);

        tileBehaviour.transform.SetParent(transform);
		tile.TileRotated += RotateTileHandler;
		// Add throws if the tile already has a game object in the map.
		GameData.TileGoMap.Add(tile, tileBehaviour);
	}

	private void RemoveTileHandler(Tile tile) {
		if (tile != null && GameData.TileGoMap.ContainsKey(tile)) {
			if (tile.Type == TileType.Wall) {
				RefreshWalls(tile.GetNeighbourTiles());
			}
			var go = GameData.TileGoMap[tile].gameObject;
		    Debug.Log("DESTROYING TILE: " + go + "at: "+tile.X+" "+tile.Y);
			GameData.TileGoMap.Remove(tile);
			Destroy(go);
		}
	}



	private void RotateTileHandler(Tile tile) {
		// Only these two types are built again on rotation, because their visuals depend on the
		// direction.
		if (tile.Type == TileType.OneWayBox || tile.Type==TileType.TankBox) {
			TileBehaviourBase oldTileBehaviour = GameData.GetTileBehaviour(tile);
			GameData.TileGoMap.Remove(tile);
			Destroy(oldTileBehaviour.gameObject);
			TileBehaviourBase rebuilt = TileFactory.CreateTileBehaviour(tile, _worldPresentationManager.World);
			rebuilt.transform.SetParent(transform);
			GameData.TileGoMap.Add(tile, rebuilt);
			
		}
	}

	/// <summary>
	/// Metoda wywołana na sygnał o zmianie tilea, potrzebna pliku textury w scianach zgodnie z Wang Tiles
	/// </summary>
	private void RefreshWalls(List<Tile> walls) {
		foreach (Tile tile in walls) {
			if (tile.Type == TileType.Wall) {
				// This assumes every neighbouring wall already has an entry in TileGoMap;
				// otherwise the indexer throws.
				GameData.TileGoMap[tile].ResetTexture();
			}
		}
	}

	//Metody służącą do działania edytora poziomow 

	//Bardzo uproszczona wersja, za dużo wyjątków i specyfikacji
	private void FloorChanged(StaticTile floorTile) {
		if (GameData.FloorTileMap.ContainsKey(floorTile)) {
			// An empty or null sprite name hides the floor object instead of drawing a sprite.
			if (string.IsNullOrEmpty(floorTile.SpriteName)) {
				GameData.FloorTileMap[floorTile].SetActive(false);
			} else {
				GameData.FloorTileMap[floorTile].SetActive(true);
				GameData.FloorTileMap[floorTile].GetComponent<SpriteRenderer>().sprite =
					SpritesProvider.GetSpriteForFloor(floorTile);
			}
		}
	}

	private void PropChangedHandler(StaticTile propTile) {
		//nie mamy zmiany rotacji, więc jeżeli istnieje, to znaczy że został wymieniony czyli 
		if (GameData.PropTileMap.ContainsKey(propTile)) {
			var newPropGo = StaticTileFactory.CreatePropGameObject(propTile);
			if (GameData.PropTileMap.ContainsKey(propTile)) {
				Destroy(GameData.PropTileMap[propTile]);
			}
			// A kind with nothing to show leaves the cell without a prop object.
			if (newPropGo == null) {
				GameData.PropTileMap.Remove(propTile);
				return;
			}
			GameData.PropTileMap[propTile] = newPropGo;
			// The replacement prop is not parented under this transform, unlike a newly placed
			// prop.
			newPropGo.transform.position = new Vector3(propTile.X, propTile.Y);
		} else {
			PropPlacedHandler(propTile);
		}
		
	}
	private void PropPlacedHandler(StaticTile propTile) {
		if (!GameData.PropTileMap.ContainsKey(propTile)) {
			GameObject propGo = StaticTileFactory.CreatePropGameObject(propTile);
			if (propGo != null) {
				propGo.transform.SetParent(transform);
				propGo.transform.position = new Vector3(propTile.X, propTile.Y);
				// The key is read from PropsTiles at the tile's position rather than taken from
				// propTile itself.
				GameData.PropTileMap.Add(_worldPresentationManager.World.PropsTiles[propTile.X, propTile.Y], propGo);
			}
		}
	}

	private void PropRemovedHandler(StaticTile propTile) {
		if (propTile != null && GameData.PropTileMap.ContainsKey(propTile)) {
			var propGo = GameData.PropTileMap[propTile];
			GameData.PropTileMap.Remove(propTile);
			Destroy(propGo);
		}
	}

}
