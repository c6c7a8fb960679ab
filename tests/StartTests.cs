/*
 * Runs Program.Main end to end and checks the lines it prints. Each test resets the static farm
 * and player and sets game id 7, then writes config.json and feeds commands through a redirected
 * console. Main calls Entry again on every run, so Run first removes patches left under the mod's
 * Harmony id. Parallel runs are off because the tests share static game state, the console and one
 * config file.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using StardewValley;
using StardewValley.TerrainFeatures;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // For game 7, grass at (x,1) passes its 50% chance at x = 0, 3, 5 and 7 of 0 to 9.
    public class StartTests
    {
        private string config = AppContext.BaseDirectory + "config.json";
        private string[] cut = { "warp", "grass 3 1", "cut 3 1" };

        public StartTests()
        {
            Game1.farm = new();
            Game1.player = new() { currentLocation = Game1.farm };
            Game1.uniqueIDForThisGame = 7;
        }

        private string[] Run(string config, params string[] lines)
        {
            new HarmonyLib.Harmony("tests").UnpatchAll("com.examplemodder.OneSiloStorage");
            File.WriteAllText(this.config, config);
            var output = new StringWriter();
            Console.SetIn(new StringReader(string.Join("\n", lines)));
            Console.SetOut(output);
            Program.Main();
            return output.ToString().TrimEnd().Split('\n');
        }

        [Fact]
        public void LoadingWritesDefaultsAndKeepsSwitches()
        {
            File.Delete(this.config);
            Console.SetIn(new StringReader(""));
            Program.Main();
            Assert.Equal("{\"enableNotification\":true,\"enableHayDrop\":true,\"hayOnGround\":true}", File.ReadAllText(this.config));
            // With both switches off the cut yields nothing, so all five status lines read zero.
            Assert.Equal(Enumerable.Repeat("silo 0, inventory 0, ground 0", 5), this.Run("{\"enableNotification\":false,\"enableHayDrop\":false}", "tool Scythe", "warp", "grass 3 1", "cut 3 1", "day"));
        }

        [Fact]
        public void MorningMessageTellsWhereHayIs()
        {
            Game1.farm.piecesOfHay = 9;
            // The farm starts with 9 hay and no silo. The first morning reports no silo, the cut
            // prints Hay, and the last morning lists inventory and then silo.
            var lines = this.Run("{}", "day", "tool Scythe", "warp", "grass 3 1", "cut 3 1", "day", "silo", "silo", "day").Where(l => !l.StartsWith("silo "));
            Assert.Equal(new[] { "You don't have a Silo", "Hay", "Inventory Hay: 1", "Silo Hay : 9 / 96000" }, lines);
        }

        [Fact]
        public void CutGrassGivesHayToTheSiloThenInventoryThenGround()
        {
            // Ten cuts on row 1; four tiles pass the chance, so the silo gets 4.
            var cuts = Enumerable.Range(0, 10).SelectMany(x => new[] { $"grass {x} 1", $"cut {x} 1" });
            Assert.Equal("silo 4, inventory 0, ground 0", this.Run("{}", new[] { "silo", "tool Scythe", "warp" }.Concat(cuts).ToArray()).Last());
            Game1.farm.piecesOfHay = 47999;
            // Starting from 47999, the first cut fills the silo to 48000 and the second goes to
            // inventory.
            Assert.Equal("silo 48000, inventory 1, ground 0", this.Run("{}", this.cut.Concat(this.cut).ToArray()).Last());
            // Tools fill all 12 slots and overwrite the hay, so the next cut drops on the ground.
            Array.Fill(Game1.player.items, new Tool());
            Assert.Equal("silo 48000, inventory 0, ground 1", this.Run("{}", this.cut).Last());
            // The ground count carries over from the last run, so 1 means there was no new drop
            // with hayOnGround off.
            Assert.Equal("silo 48000, inventory 0, ground 1", this.Run("{\"hayOnGround\":false}", this.cut).Last());
        }

        [Fact]
        public void OnlyQualifyingCutsOnTheMapWarpedOntoCount()
        {
            var tiles = Game1.farm.terrainFeatures.FieldDict;
            tiles[new(0, 1)] = new() { Value = new Grass { grassType = { Value = 1 }, numberOfWeeds = { Value = 1 } } };
            tiles[new(5, 1)] = new() { Value = new Grass { grassType = { Value = 2 } } };
            // Nothing counts here: the cut before warping, the weedy grass at x 0 (a passing
            // tile), the type 2 grass at x 5, and the cut made with the Sword.
            Assert.Equal("silo 0, inventory 0, ground 0", this.Run("{}", "tool Scythe", "grass 3 1", "cut 3 1", "warp", "cut 0 1", "cut 5 1", "grass 3 1", "warp away", "tool Sword", "warp", "grass 3 1", "cut 3 1").Last());
            Game1.player.CurrentTool.ParentSheetIndex = 47;
            // The same sword counts once its index is 47, and with no silo the hay goes to
            // inventory.
            Assert.Equal("silo 0, inventory 1, ground 0", this.Run("{}", this.cut).Last());
        }
    }
}
