/*
 * Multiplies the game's silo count and, when enabled, turns scythed grass into hay. At load it
 * patches Utility.numSilos and hooks a day-start notice. With hay drops on, each warp stores the
 * new location and a snapshot of its terrain features. Every eighth tick that snapshot is compared
 * with the current features to find removed grass, then rebuilt.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using StardewModdingAPI;
using StardewModdingAPI.Events;
using StardewValley;
using StardewValley.TerrainFeatures;
using StardewValley.Tools;

namespace OneSiloStorage
{
    public class ModEntry : Mod
    {
        public GameLocation CurrentLocation;
        private ModConfig config;
        private int hay;
        Dictionary<Vector2, TerrainFeature> lastTerrainFeatures;
        public override void Entry(IModHelper helper)
        {
            this.config = helper.ReadConfig<ModConfig>();
            helper.Events.GameLoop.DayStarted += this.dayStarted;
            if (this.config.enableHayDrop)
            {
                helper.Events.GameLoop.UpdateTicked += this.OnUpdateTicked;
                helper.Events.Player.Warped += this.OnWarped;
            }
            // Harmony is reached by reflection; Patch gets the target, no prefix, this postfix and
            // no transpiler.
            var postfix = new Harmony.HarmonyMethod(this.GetType().GetMethod(nameof(numSilos)));
            var target = typeof(Utility).GetMethod("numSilos");
            var harmonyType = typeof(Harmony.HarmonyInstance);
            var harmony = harmonyType.GetMethod("Create").Invoke(null, new object[] { "com.examplemodder.OneSiloStorage" });
            harmonyType.GetMethod("Patch").Invoke(harmony, new object[] { target, null, postfix, null });
        }

        /// <summary>
        /// Postfix that rewrites the game's result after it runs, e.g. 2 silos become 400.
        /// </summary>
        public static void numSilos(ref int __result)
        {
            __result = __result * 200;
        }
        private void dayStarted(object sender, DayStartedEventArgs e)
        {
            if (this.config.enableNotification)
            {
                this.hay = Game1.getFarm().piecesOfHay;
                if (Game1.getFarm().buildings.Any((b => b.buildingType.Value == "Silo")))
                {
                    // numSilos is already patched here, so one silo shows 200 × 240 = 48000 as
                    // capacity.
                    HUDMessage message1 = new HUDMessage($"Silo Hay : {Game1.getFarm().piecesOfHay} / {Utility.numSilos() * 240}", (string)null);
                    StardewValley.Game1.addHUDMessage(message1);
                }
                else if (Game1.player.hasItemInInventory(178, 1, 0))
                {

                    // Without a silo building the notice falls back to the count of carried item
                    // 178, then to a no-silo message.
                    HUDMessage message2 = new HUDMessage($"Inventory Hay: {Game1.player.getItemCount(178, 0)}", (string)null);
                    StardewValley.Game1.addHUDMessage(message2);
                }
                else
                {
                    HUDMessage message3 = new HUDMessage("You don't have a Silo", 3);
                    StardewValley.Game1.addHUDMessage(message3);
                }
            }
        }

        private void OnUpdateTicked(object sender, UpdateTickedEventArgs e)
        {
            if (this.config.enableHayDrop && e.IsMultipleOf(8U))
            {
                if (Game1.player?.currentLocation?.terrainFeatures != null 
                    && lastTerrainFeatures != null 
                    && Game1.player.currentLocation == this.CurrentLocation)
                {
                    foreach (var feature in this.lastTerrainFeatures) 
                    {
                        Grass grass;
                        // A tile counts as cut only if it held weed-free grass of type 1 before
                        // and has no feature now.
                        if (Game1.player.currentLocation.terrainFeatures.FieldDict.ContainsKey(feature.Key)
                                || (grass = feature.Value as Grass) == null
                                || grass.numberOfWeeds.Value > 0
                                || grass.grassType.Value != 1) continue;
                        // Half of cut tufts give hay. Offline the seed adds tile terms, e.g. tile
                        // (3, 5) adds 3000 + 55, so within one game a tile rolls the same each
                        // time.
                        if ((Game1.IsMultiplayer ? Game1.recentMultiplayerRandom : new System.Random((int)(Game1.uniqueIDForThisGame + feature.Key.X * 1000.0 + feature.Key.Y * 11.0)))
                            .NextDouble() >= 0.5) continue;
                        // Only a MeleeWeapon whose name contains Scythe, or whose ParentSheetIndex
                        // is 47, gets past this check.
                        if (!(Game1.player.CurrentTool is MeleeWeapon)
                                || !Game1.player.CurrentTool.Name.Contains("Scythe") 
                                && Game1.player.CurrentTool.ParentSheetIndex != 47) continue;

                        // A zero return from the silo ends this tile; otherwise the piece goes to
                        // the inventory, or to the ground if it won't fit and hayOnGround is set.
                        if (StardewValley.Game1.getFarm().tryToAddHay(1) == 0) continue;
                        if (Hay.AddHayToInventory(178) == false && this.config.hayOnGround)
                        {
                            Hay.DropOnGround(feature.Key, 178);
                        }
                           
                    }
                }
                // Rebuilt after comparing; each net field is unwrapped so removed features stay
                // readable at the next check.
                lastTerrainFeatures = Game1.player?.currentLocation?.terrainFeatures?.FieldDict.ToDictionary(entry => entry.Key, entry => entry.Value.Value);
                
            }
        }

        public void OnWarped(object sender, WarpedEventArgs e)
        {
            if (e.IsLocalPlayer && this.config.enableHayDrop)
            {
                // Resetting both on warp keeps the tick check from reading another map's features
                // as removed.
                lastTerrainFeatures = e.NewLocation?.terrainFeatures?.FieldDict.ToDictionary(item => item.Key, item => item.Value.Value);
                CurrentLocation = e.NewLocation;
            }
        }
    }
}
