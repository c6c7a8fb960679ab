// Stand-in for the mod loader's API, with the host's way to raise its events.
using System;
using System.IO;
using System.Text.Json;
using StardewModdingAPI.Events;
using StardewValley;

namespace StardewModdingAPI
{
    public abstract class Mod
    {
        public abstract void Entry(IModHelper helper);
    }

    public interface IModHelper
    {
        ModEvents Events { get; }

        TConfig ReadConfig<TConfig>() where TConfig : new();
    }

    public class ModHelper : IModHelper
    {
        private string folder;

        public ModHelper(string folder)
        {
            this.folder = folder;
        }

        public ModEvents Events { get; } = new();

        /// <summary>
        /// An existing file is read as is and never written back, unlike SMAPI, which rewrites
        /// config.json after reading to fill in missing fields; System.Text.Json here also matches
        /// names case-sensitively.
        /// </summary>
        public TConfig ReadConfig<TConfig>() where TConfig : new()
        {
            var path = this.folder + "/config.json";
            if (!File.Exists(path))
            {
                File.WriteAllText(path, JsonSerializer.Serialize(new TConfig()));
            }
            return JsonSerializer.Deserialize<TConfig>(File.ReadAllText(path));
        }
    }
}

namespace StardewModdingAPI.Events
{
    public class ModEvents
    {
        public GameLoopEvents GameLoop = new();
        public PlayerEvents Player = new();
    }

    public class GameLoopEvents
    {
        private uint ticks;
        public event EventHandler<DayStartedEventArgs> DayStarted;
        public event EventHandler<UpdateTickedEventArgs> UpdateTicked;

        public void StartDay()
        {
            this.DayStarted?.Invoke(this, new());
        }

        public void Tick()
        {
            this.UpdateTicked?.Invoke(this, new() { Ticks = ++this.ticks });
        }
    }

    public class PlayerEvents
    {
        public event EventHandler<WarpedEventArgs> Warped;

        public void Warp(GameLocation location)
        {
            Game1.player.currentLocation = location;
            this.Warped?.Invoke(this, new() { NewLocation = location, IsLocalPlayer = true });
        }
    }

    public class DayStartedEventArgs
    {
    }

    public class UpdateTickedEventArgs
    {
        public uint Ticks;

        public bool IsMultipleOf(uint number)
        {
            return this.Ticks % number == 0;
        }
    }

    public class WarpedEventArgs
    {
        public GameLocation NewLocation;
        public bool IsLocalPlayer;
    }
}
