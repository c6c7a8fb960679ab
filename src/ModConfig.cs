/*
 * Settings read at load: daily hay notice, hay from cut grass, ground drops.
 */
namespace OneSiloStorage
{
    class ModConfig
    {
        public bool enableNotification { get; set; } = true;
        public bool enableHayDrop { get; set; } = true;
        public bool hayOnGround { get; set; } = true;
    }
}
