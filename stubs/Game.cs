// Stand-in for the game: the members that the mod calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using StardewValley.TerrainFeatures;

namespace StardewValley
{
    public class Net<T>
    {
        public T Value;
    }

    public class NetDictionary<TKey, TValue>
    {
        public Dictionary<TKey, Net<TValue>> FieldDict = new();
    }

    public class Game1
    {
        public static Farmer player = new();
        public static Farm farm = new();
        public static bool IsMultiplayer;
        public static Random recentMultiplayerRandom = new();
        public static ulong uniqueIDForThisGame;
        public static Dictionary<int, string> objectInformation = new() { { 178, "Hay/0" } };
        public static List<HUDMessage> hudMessages = new();

        public static Farm getFarm()
        {
            return farm;
        }

        public static void addHUDMessage(HUDMessage message)
        {
            hudMessages.Add(message);
        }

        /// <summary>
        /// Only records the tile and a one-item object in the location's list, ignoring quality,
        /// player and velocity, whereas the game spawns moving debris.
        /// </summary>
        public static void createObjectDebris(int objectIndex, int xTile, int yTile, long whichPlayer, int quality, float velocity, GameLocation location)
        {
            (location ?? player.currentLocation).debris.Add((new Vector2(xTile, yTile), new Object(objectIndex, 1)));
        }
    }

    public class Utility
    {
        public static int numSilos()
        {
            // Counts every Silo, unlike the game, which skips silos still under construction.
            return Game1.getFarm().buildings.Count(b => b.buildingType.Value == "Silo");
        }
    }

    public class GameLocation
    {
        public NetDictionary<Vector2, TerrainFeature> terrainFeatures = new();
        public List<(Vector2 tile, Item item)> debris = new();
    }

    public class Building
    {
        public Net<string> buildingType = new();
    }

    public class Farm : GameLocation
    {
        public int piecesOfHay;
        public List<Building> buildings = new();

        public int tryToAddHay(int num)
        {
            int added = Math.Clamp(Utility.numSilos() * 240 - this.piecesOfHay, 0, num);
            this.piecesOfHay += added;
            return num - added;
        }
    }

    public class Item
    {
        public string Name;
        public int ParentSheetIndex;
        public int Stack;
    }

    public class Object : Item
    {
        public Object(int parentSheetIndex, int initialStack)
        {
            this.Name = Game1.objectInformation[parentSheetIndex].Split('/')[0];
            this.ParentSheetIndex = parentSheetIndex;
            this.Stack = initialStack;
        }
    }

    public class Tool : Item
    {
    }

    public class Farmer
    {
        public GameLocation currentLocation;
        public Tool CurrentTool;
        public Item[] items = new Item[12];

        /// <summary>
        /// Stacks merge without limit here, unlike the game, which caps a stack at its maximum size
        /// and returns the rest.
        /// </summary>
        public Item addItemToInventory(Item item)
        {
            var stack = this.items.FirstOrDefault(i => i?.ParentSheetIndex == item.ParentSheetIndex);
            int free = Array.IndexOf(this.items, null);
            if (stack != null)
            {
                stack.Stack += item.Stack;
            }
            else if (free >= 0)
            {
                this.items[free] = item;
            }
            else
            {
                return item;
            }
            return null;
        }

        public int getItemCount(int index, int minPrice)
        {
            return this.items.Where(i => i?.ParentSheetIndex == index).Sum(i => i.Stack);
        }

        public bool hasItemInInventory(int index, int quantity, int minPrice)
        {
            return this.getItemCount(index, minPrice) >= quantity;
        }
    }

    public class HUDMessage
    {
        public string message;

        public HUDMessage(string message, object whatType)
        {
            this.message = message;
        }

        public HUDMessage(string type, int number, bool add, Color color, Item messageSubject)
        {
            this.message = type;
        }
    }
}

namespace StardewValley.TerrainFeatures
{
    public class TerrainFeature
    {
    }

    public class Grass : TerrainFeature
    {
        public Net<int> grassType = new();
        public Net<int> numberOfWeeds = new();
    }
}

namespace StardewValley.Tools
{
    public class MeleeWeapon : Tool
    {
    }
}
