// The start: the host's part.
using System;
using OneSiloStorage;
using StardewModdingAPI;
using StardewValley;
using StardewValley.TerrainFeatures;
using StardewValley.Tools;

namespace Example
{
    /// <summary>
    /// Reads one command per console line and applies it to the farm or player. It then runs eight
    /// ticks and prints any HUD messages and a status line; unknown commands still tick and print.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // Config is read from the app's base folder, which is where the tests write
            // config.json.
            var helper = new ModHelper(AppContext.BaseDirectory);
            new ModEntry().Entry(helper);
            var farm = Game1.getFarm();
            var tiles = farm.terrainFeatures.FieldDict;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var a = line.Split(' ');
                switch (a[0])
                {
                    case "silo":
                        farm.buildings.Add(new() { buildingType = { Value = "Silo" } });
                        break;
                    case "day":
                        helper.Events.GameLoop.StartDay();
                        break;
                    case "warp":
                        // Any word after warp sends the player to a new, empty location instead of
                        // the farm.
                        helper.Events.Player.Warp(a.Length > 1 ? new() : farm);
                        break;
                    case "tool":
                        Game1.player.CurrentTool = new MeleeWeapon { Name = a[1] };
                        break;
                    case "grass":
                        // Places type 1 grass at x y, replacing whatever stood on that tile.
                        tiles[new(int.Parse(a[1]), int.Parse(a[2]))] = new() { Value = new Grass { grassType = { Value = 1 } } };
                        break;
                    case "cut":
                        tiles.Remove(new(int.Parse(a[1]), int.Parse(a[2])));
                        break;
                }
                // The tick counter lives in helper and keeps counting across lines, so each
                // command advances it by eight.
                for (int i = 0; i < 8; i++)
                {
                    helper.Events.GameLoop.Tick();
                }
                Game1.hudMessages.ForEach(m => Console.WriteLine(m.message));
                // Cleared so that each message prints only once.
                Game1.hudMessages.Clear();
                Console.WriteLine($"silo {farm.piecesOfHay}, inventory {Game1.player.getItemCount(178, 0)}, ground {farm.debris.Count}");
            }
        }
    }
}
