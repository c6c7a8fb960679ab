/*
 * Gives the local player one item by object index, with a HUD pop-up naming it when it fits, or
 * spawns the item as debris on a tile.
 */
using Microsoft.Xna.Framework;
using StardewValley;

namespace OneSiloStorage
{
    class Hay
    {
        public static bool AddHayToInventory(int which)
        {
            var name = StardewValley.Game1.objectInformation[which].Split('/')[0];
            // A null return counts as fitting; a false result lets the caller choose a ground drop
            // instead.
            bool added = Game1.player.addItemToInventory(new Object(which, 1)) == null;
            if (added)
            {
                StardewValley.Game1.addHUDMessage(
                        new HUDMessage(name, 1, true, Color.LightGoldenrodYellow, new Object(which, 1)));
            }
            return added;
        }
        public static void DropOnGround(Vector2 tileLocation, int which)
        {
            StardewValley.Game1.createObjectDebris(which, (int)tileLocation.X,
                (int)tileLocation.Y, -1, 0, 1f, null);
        }
    }
}
