/*
 * Holds a level: a grid of movable and wall tiles, a separately kept exit, floor and prop layers
 * of sprite names, tutorial settings and an optional solution used for hints. Edits go through
 * PlaceTile, RemoveTile and the floor and prop methods, which update the arrays and raise the
 * matching event so listeners can redraw. SetupWorld allocates every array and must run before any
 * tile is read or placed. Both the sized constructor and ReadXml call it. XmlSerializer drives
 * saving and loading through WriteXml and ReadXml, and ToXml and FromXml wrap those calls.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.GameStateScripts;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;


namespace Assets.Scripts.Models 
{

    public class World : IXmlSerializable
    {

        /// <summary>
        /// Parameterless constructor for XmlSerializer; the arrays stay null until ReadXml reads
        /// the size and calls SetupWorld.
        /// </summary>
        public World() { }
        public int Height;
        public int Width;
        public int TilesetId; 
        public bool IsTutorial;
        public TutorialType TutorialType = TutorialType.Empty;
        public int FirstHintEndIndex;
        public int SecondHintEndIndex;

        public Tile[,] Tiles;

        public TilePlayer PlayerTile;
        public Tile ExitTile;

        /// <summary>
        /// InitializeSnapshotManager rebuilds this from every non-null grid tile other than exits
        /// and walls, and ResetSpecialFeaturesUsed only touches tiles listed here.
        /// </summary>
        public List<Tile> DynamicTiles = new List<Tile>();

        // Tile types that belong to the background (they do not change)
        public StaticTile[,] FloorTiles;
        public StaticTile[,] PropsTiles;

        /// <summary>
        /// Null means the level has no solution. WriteXml saves it only when it holds at least one
        /// direction, so an empty array gives hasSolution true but is not saved.
        /// </summary>
        private Direction[] _worldSolutionDirections;


        public event Action<Tile> TilePlaced;
        public event Action<Tile> TileRemoved;
        public event Action<Tile> TileMoved;

        public event Action<StaticTile> FloorChanged; // can not be removed
        public event Action<StaticTile> PropPlaced;
        public event Action<StaticTile> PropChanged;
        public event Action<StaticTile> PropRemoved;

        public bool hasSolution { get { return _worldSolutionDirections != null; } }
        public World(int width, int height, int tilesetId)
        {
            TilesetId = tilesetId;
            SetupWorld(width, height);
        }

        public XmlSchema GetSchema() { return null; }

        /// <summary>
        /// Attributes are written first because an XmlWriter accepts them only before the first
        /// child element. The hint indices are written only with a non-empty solution, and a
        /// missing index reads back as 0.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Width", Width.ToString());
            writer.WriteAttributeString("Height", Height.ToString());
            writer.WriteAttributeString("TileSetId", TilesetId.ToString());
            writer.WriteAttributeString("IsTutorial", IsTutorial.ToString());
            writer.WriteAttributeString("TutorialType", TutorialType.ToString());

            if(_worldSolutionDirections!=null && _worldSolutionDirections.Length>0)
            {
                writer.WriteAttributeString("FirstHintEndIndex", FirstHintEndIndex.ToString());
                writer.WriteAttributeString("SecondHintEndIndex", SecondHintEndIndex.ToString());
                writer.WriteAttributeString("Solution", SolutionToString());
            }
            
            // This element is closed only by the method's final WriteEndElement, so the exit,
            // Floors and Props elements end up nested inside it. ReadXml matches start elements by
            // name at any depth, so the nesting does not affect loading.
            writer.WriteStartElement("Tiles");
            foreach (Tile tile in Tiles)
            {
                if (tile != null)
                {
                    writer.WriteStartElement("Tile");
                        tile.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }

            // The exit is written as one more Tile element. ReadTile recognises it by its Type and
            // restores ExitTile, so ExitTile must not be null here.
            writer.WriteStartElement("Tile");
            ExitTile.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("Floors");
            foreach (StaticTile tile in FloorTiles)
            { 
                writer.WriteStartElement("Floor");
                    tile.WriteXml(writer);
                writer.WriteEndElement();
     
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Props");
            foreach (StaticTile tile in PropsTiles)
            {
                if (tile != null)
                {
                    writer.WriteStartElement("Prop");
                        tile.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Joins the directions with commas, so three directions give three tokens and two commas.
        /// Element 0 is read unconditionally, so the caller must ensure the array is non-empty, as
        /// WriteXml does.
        /// </summary>
        private string SolutionToString()
        {
            var solutionString = new System.Text.StringBuilder();
            solutionString.Append(_worldSolutionDirections[0].ToString());
            for (int i = 1; i < _worldSolutionDirections.Length; i++)
            {
                solutionString.Append("," + _worldSolutionDirections[i]);
            }
            return solutionString.ToString();
        }

        /// <summary>
        /// Inverse of SolutionToString: one Direction per comma-separated token, so a round trip
        /// needs Direction.FromString to accept what ToString produced.
        /// </summary>
        private void SetSolutionFromString(string solution)
        {
            var solutionStrings = solution.Split(',');
            _worldSolutionDirections = new Direction[solutionStrings.Length];
            for (int i = 0; i < solutionStrings.Length; i++)
            {
                _worldSolutionDirections[i] = Direction.FromString(solutionStrings[i]);
            }
        }

        /// <summary>
        /// Width and Height are required, and int.Parse throws if either is missing. The tileset,
        /// tutorial flag and hint indices fall back to 0 or false through TryParse, and a missing
        /// TutorialType means Empty.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            this.Width = int.Parse(reader.GetAttribute("Width"));
            this.Height = int.Parse(reader.GetAttribute("Height"));
            int.TryParse(reader.GetAttribute("TileSetId"), out TilesetId);
            bool.TryParse(reader.GetAttribute("IsTutorial"), out IsTutorial);
            TutorialType = reader.GetAttribute("TutorialType") != null ? ((TutorialType)Enum.Parse(typeof(TutorialType), reader.GetAttribute("TutorialType"))) : TutorialType.Empty;

            int.TryParse(reader.GetAttribute("FirstHintEndIndex"), out FirstHintEndIndex);
            int.TryParse(reader.GetAttribute("SecondHintEndIndex"), out SecondHintEndIndex);

            if (reader.GetAttribute("Solution") != null)
            {
                SetSolutionFromString(reader.GetAttribute("Solution"));
            }

            // This call must come after Width and Height are read and before the element loop.
            // ReadFloor and ReadProp index into the arrays it creates, and saved floors overwrite
            // the default ones it fills in.
            SetupWorld(Width, Height);

            // Reads to the end of the input and acts only on start elements, by name; wrapper
            // elements such as Tiles, Floors and Props, and any unknown names, are skipped.
            while (reader.Read())
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case "Tile":
                            ReadTile(reader);
                            break;
                        case "Floor":
                            ReadFloor(reader);
                            break;
                        case "Prop":
                            ReadProp(reader);
                            break;
                    }
                } 
            }
        }

        /// <summary>
        /// The cell comes from the element's X and Y attributes and the tile from the type factory.
        /// It is positioned only after loading its own data, and exit and player tiles are also
        /// kept in ExitTile and PlayerTile.
        /// </summary>
        private void ReadTile(XmlReader reader)
        {
            int x = int.Parse(reader.GetAttribute("X"));
            int y = int.Parse(reader.GetAttribute("Y"));

            Enumerators.TileType type = (Enumerators.TileType)Enum.Parse(typeof(Enumerators.TileType), reader.GetAttribute("Type"));
            Tile tile = Tile.CreateTile(type, this);
            tile.ReadXml(reader);
            // The exit gets false as the last argument, unlike every other tile;
            // GenerateRectangularWorld and PlaceExitTile position it the same way.
            tile.SetTilePosition(x, y, tile.Type != Enumerators.TileType.Exit);
            if (tile.Type == Enumerators.TileType.Exit) ExitTile = tile;
            if (tile.Type == Enumerators.TileType.Player) PlayerTile = (TilePlayer)tile;
           
        }

        private void ReadFloor(XmlReader reader)
        {
            int x = int.Parse(reader.GetAttribute("X"));
            int y = int.Parse(reader.GetAttribute("Y"));
            // Overwrites the default floor that SetupWorld created in this cell instead of
            // allocating a new one.
            FloorTiles[x, y].ReadXml(reader);
        }

        private void ReadProp(XmlReader reader)
        {
            int x = int.Parse(reader.GetAttribute("X"));
            int y = int.Parse(reader.GetAttribute("Y"));
            // The prop starts with an empty sprite name and takes its real name from its own
            // ReadXml.
            PropsTiles[x, y] = new StaticTile(string.Empty, x, y);
            PropsTiles[x, y].ReadXml(reader);
        }

        /// <summary>
        /// Each hint reveals a prefix of the solution. The end indices are inclusive, so a
        /// FirstHintEndIndex of 2 asks for the first three directions. FullHint returns the stored
        /// array itself, and any other action type gives null.
        /// </summary>
        public Direction[] GetHintDirections(Enumerators.UserActionType hintType)
        {
            switch (hintType)
            {
                case Enumerators.UserActionType.SmallHint:
                    return _worldSolutionDirections.GetRange(0, (FirstHintEndIndex + 1));
                case Enumerators.UserActionType.MediumHint:
                    return _worldSolutionDirections.GetRange(0, (SecondHintEndIndex + 1));
                case Enumerators.UserActionType.FullHint:
                    return _worldSolutionDirections;
            }
            return null;

        }

        /// <summary>
        /// Keeps the given array reference. Passing null removes the solution, making hasSolution
        /// false and leaving the solution attributes out of the save.
        /// </summary>
        public void SetSolution(Direction[]  dir)
        {
            _worldSolutionDirections = dir;
        }

        /// <summary>
        /// Replaces every array, so anything placed earlier is dropped; all floors become "default"
        /// and all props start empty.
        /// </summary>
        private void SetupWorld(int width, int height)
        {
            this.Width = width;
            this.Height = height;

            Tiles = new Tile[width, height];

            FloorTiles = new StaticTile[width, height];
            PropsTiles = new StaticTile[width, height];

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    FloorTiles[x, y] = new StaticTile("default", x, y); // the default floor is loaded right away
                }
            }
        }

        /// <summary>
        /// Clears DynamicTiles and fills it from the current grid, so it must be called again after
        /// the grid changes.
        /// </summary>
        public void InitializeSnapshotManager()
        {
            this.DynamicTiles.Clear();

            foreach (Tile t in Tiles)
            {
                if (t != null)
                    if (t.Type != Enumerators.TileType.Exit && t.Type != Enumerators.TileType.Wall)
                        DynamicTiles.Add(t);
            }

        }



        /// <summary>
        /// With width 5 and height 4, walls go on x 0 and 4 and on y 0 and 3, 14 cells in all. The
        /// player at (1,1) and the exit at (2,2) are positioned directly rather than through
        /// PlaceTile; with width and height of at least 4, both lie inside the border.
        /// </summary>
        public static World GenerateRectangularWorld(int width, int height, int tileSetId)
        {

            World world = new World(width, height, tileSetId);

            // generate the border walls
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {

                    if (x == 0 || x == width - 1 || y == 0 || y == height - 1)
                    {
                        world.PlaceTile(Tile.CreateTile(Enumerators.TileType.Wall, world, x, y));

                    }
                }
            }

            Tile playerTile = Tile.CreateTile(Enumerators.TileType.Player, world);
            playerTile.SetTilePosition(1, 1, true);
            world.PlayerTile = playerTile as TilePlayer;

            Tile exitTile = Tile.CreateTile(Enumerators.TileType.Exit, world);
            exitTile.SetTilePosition(2, 2, false);
            world.ExitTile = exitTile;

            return world;
        }

        /***
        *
        *   UTILITY FUNCTIONS
        *
        **/



        public string ToXml()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(World));
            System.IO.TextWriter textWriter = new System.IO.StringWriter();
            serializer.Serialize(textWriter, this);
            textWriter.Close();

            return textWriter.ToString();
        }

        public static World FromXml(string xmlData)
        {
            World world;
            XmlSerializer serializer = new XmlSerializer(typeof(World));
            
            try
            {
                System.IO.TextReader reader = new System.IO.StringReader(xmlData);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                settings.IgnoreWhitespace = true;
                using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                {
                    world = (World)serializer.Deserialize(xmlReader);
                }
                reader.Close();

                return world;
            }
            catch (Exception e) when (e is XmlException || e is InvalidOperationException)
            {
                // XmlSerializer.Deserialize wraps failures raised while reading, including those
                // from ReadXml, in InvalidOperationException. Both exception kinds are logged with
                // the raw data and give a null result.
                Debug.LogError(string.Format("Error loading level, xml data: {0}; error: {1}", xmlData, e));
                return null;
            }

        }

        /// <summary>
        /// Resets floors and props in place without raising any floor or prop event.
        /// </summary>
        public void ClearStaticTiles()
        {
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    FloorTiles[x, y].SpriteName = "default";
                    PropsTiles[x, y] = null;
                }
            }
        }

        /// <summary>
        /// Reaches only tiles in DynamicTiles, so InitializeSnapshotManager must have filled it
        /// first.
        /// </summary>
        public void ResetSpecialFeaturesUsed()
        {
            for (int i = 0; i < DynamicTiles.Count; i++)
            {
                DynamicTiles[i].SpecialFeatureUsed = SpecialFeatureType.None;
            }
        }

        public void PlaceTile(Tile tileToPlace)
        {
            switch (tileToPlace.Type)
            {
                case Enumerators.TileType.Player:
                    PlacePlayer(tileToPlace);
                    break;
                case Enumerators.TileType.Exit:
                    PlaceExitTile(tileToPlace);
                    break;
                default:
                    PlaceOrdinaryTile(tileToPlace);
                    break;
            }
        }

        /// <summary>
        /// Placing a tile on one of the same type acts as a toggle: a wall on a wall removes the
        /// old wall and leaves the cell empty, while a different type replaces it. TilePlaced fires
        /// only when the new tile is stored.
        /// </summary>
        private void PlaceOrdinaryTile(Tile tileToPlace)
        {
            if (Tiles[tileToPlace.X, tileToPlace.Y] != null)
            {
                Tile tileToRemove = Tiles[tileToPlace.X, tileToPlace.Y];
                RemoveTile(tileToRemove);

                if (tileToPlace.Type == tileToRemove.Type)
                    return;
            }

            Tiles[tileToPlace.X, tileToPlace.Y] = tileToPlace;
            if (TilePlaced != null)
                TilePlaced(tileToPlace);
        }

        /// <summary>
        /// On first use a fresh exit is created at the passed tile's coordinates and TilePlaced is
        /// raised. Later calls clear the target grid cell, then move and reset the existing exit
        /// without raising TilePlaced.
        /// </summary>
        private void PlaceExitTile(Tile tile)
        {
            if (ExitTile == null)
            {
                ExitTile = Tile.CreateTile(Enumerators.TileType.Exit, this);
                ExitTile.SetTilePosition(tile.X, tile.Y, false);
                if (TilePlaced != null)
                {
                    TilePlaced(ExitTile);
                }
            }
            else
            {
                if (Tiles[tile.X, tile.Y] != null)
                    RemoveTile(Tiles[tile.X, tile.Y]);
                ExitTile.SetTilePosition(tile.X, tile.Y, false);
                ExitTile.Reset();
            }
        }

        /// <summary>
        /// Only the passed tile's coordinates are used; the existing PlayerTile, which must not be
        /// null, is cleared from its old spot, moved and reset. A player already in that cell makes
        /// this a no-op; any other occupant is removed first.
        /// </summary>
        private void PlacePlayer(Tile tile)
        {
            if (Tiles[tile.X, tile.Y] != null)
            {
                if (Tiles[tile.X, tile.Y].Type == Enumerators.TileType.Player)
                    return;
                RemoveTile(Tiles[tile.X, tile.Y]);
            }

            PlayerTile.ClearOwnTile();
            PlayerTile.SetTilePosition(tile.X, tile.Y, true);
            PlayerTile.Reset();

        }

        /// <summary>
        /// Clears the cell at the tile's coordinates whatever it holds, then raises TileRemoved
        /// with the passed tile. An empty cell makes the call a no-op with no event.
        /// </summary>
        public void RemoveTile(Tile tileToRemove)
        {
            if (Tiles[tileToRemove.X, tileToRemove.Y] == null)
                return;

            Tiles[tileToRemove.X, tileToRemove.Y] = null;

            if (TileRemoved != null)
                TileRemoved(tileToRemove); 
        }

        public void ChangeFloorAt(int x, int y, string spriteName)
        {
            if (x < 0 || x > Width - 1 || y < 0 || y > Height - 1)
                return;

            FloorTiles[x, y].SpriteName = spriteName;
            if (FloorChanged != null)
                FloorChanged(FloorTiles[x, y]);
        }

        /// <summary>
        /// A first prop in a cell raises PropPlaced and renaming an existing one raises
        /// PropChanged; out-of-range coordinates are ignored.
        /// </summary>
        public void ChangePropAt(int x, int y, string spriteName)
        {
            if (x < 0 || x > Width - 1 || y < 0 || y > Height - 1)
                return;

            if (PropsTiles[x, y] == null)
            {
                PropsTiles[x, y] = new StaticTile(spriteName, x, y);
                if (PropPlaced != null)
                    PropPlaced(PropsTiles[x, y]);
                return;
            }

            PropsTiles[x, y].SpriteName = spriteName;
            if (PropChanged != null)
                PropChanged(PropsTiles[x, y]);
        }

        /// <summary>
        /// Coordinates must lie inside the grid. PropRemoved fires before the cell is cleared, so
        /// handlers still find the prop in PropsTiles.
        /// </summary>
        public void RemovePropAt(int x, int y)
        {
            if (PropsTiles[x, y] != null)
            {
                if (PropRemoved != null)
                    PropRemoved(PropsTiles[x, y]);

                PropsTiles[x, y] = null;
            }

        }

        /// <summary>
        /// C# lets only the declaring class invoke an event, so code outside World calls this to
        /// raise TileMoved.
        /// </summary>
        public void RiseTileMovedEvent(Tile tile)
        {
            if (TileMoved != null)
                TileMoved(tile);
        }


    }
}
