// Stand-in for the Rewired input plug-in: players read the keyboard and the joysticks that the start feeds each frame,
// through the action maps of the game's configuration, which the start sets up.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rewired
{
    public static class ReInput
    {
        public static PlayerHelper players;
        public static ControllerHelper controllers;
        public static ConfigHelper configuration;

        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;

        // Starts afresh with that many players, no joysticks and no maps
        public static void Reset(int playerCount)
        {
            players = new PlayerHelper();
            for (int i = 0; i < playerCount; i++)
                players.list.Add(new Player());
            controllers = new ControllerHelper();
            configuration = new ConfigHelper();
            ControllerConnectedEvent = null;
        }

        // A joystick plugged in goes to the first player holding none while auto-assign is on, then is announced
        internal static void Connected(Joystick joystick)
        {
            Player free = players.list.FirstOrDefault(p => p.controllers.joystickCount == 0);
            if (configuration.autoAssignJoysticks && free != null)
                free.controllers.AddController(joystick, true);
            ControllerConnectedEvent?.Invoke(new ControllerStatusChangedEventArgs { controller = joystick });
        }
    }

    public class PlayerHelper
    {
        internal readonly List<Player> list = new List<Player>();

        public Player GetPlayer(int playerId) { return list[playerId]; }
    }

    public class ControllerHelper
    {
        public readonly Controller Keyboard = new Controller();
        public readonly List<Joystick> Joysticks = new List<Joystick>();

        public int joystickCount { get { return Joysticks.Count; } }

        // A key, or a joystick button other than the stick, went down this frame
        public bool GetAnyButtonDown()
        {
            return Keyboard.held.Except(Keyboard.before).Any() || Joysticks.Any(j => j.held.Except(j.before).Except(Joystick.Stick).Any());
        }

        public void Connect()
        {
            Joystick joystick = new Joystick();
            Joysticks.Add(joystick);
            ReInput.Connected(joystick);
        }

        // Pulls out the joystick plugged in last
        public void Disconnect()
        {
            Joystick joystick = Joysticks.Last();
            Joysticks.Remove(joystick);
            ReInput.players.list.ForEach(p => p.controllers.joysticks.Remove(joystick));
        }
    }

    public class ConfigHelper
    {
        public bool autoAssignJoysticks = true;
        // Keyboard maps by "category/layout", and the map every joystick reads through
        public readonly Dictionary<string, ActionMap> keyboardMaps = new Dictionary<string, ActionMap>();
        public ActionMap joystickMap = new ActionMap();
    }

    // Which element drives which action, with the value it gives (axes: 1 or -1)
    public class ActionMap : List<(string element, string action, float value)>
    {
        public void Add(string element, string action, float value) { Add((element, action, value)); }
    }

    public class Controller
    {
        internal HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

        // The elements held this frame; pressAgain counts them as let go since the last frame, so they go down anew
        public void Hold(IEnumerable<string> elements, bool pressAgain)
        {
            before = held;
            held = new HashSet<string>(elements);
            if (pressAgain)
                before.ExceptWith(held);
        }
    }

    public class Joystick : Controller
    {
        internal static readonly string[] Stick = { "up", "down", "left", "right" };
    }

    public class ControllerStatusChangedEventArgs
    {
        public Controller controller;
    }

    public class Player
    {
        public readonly PlayerControllers controllers = new PlayerControllers();

        // The sum of the action's elements held on the keyboard (through its enabled maps) and on the joysticks, within -1..1
        private float Value(string action, bool lastFrame)
        {
            IEnumerable<(Controller, ActionMap)> sources = controllers.joysticks.Select(j => ((Controller)j, ReInput.configuration.joystickMap));
            if (controllers.hasKeyboard)
                sources = sources.Concat(controllers.maps.enabled.Where(ReInput.configuration.keyboardMaps.ContainsKey)
                    .Select(m => (ReInput.controllers.Keyboard, ReInput.configuration.keyboardMaps[m])));
            float value = 0f;
            foreach (var (controller, map) in sources)
                foreach (var entry in map)
                    if (entry.action == action && (lastFrame ? controller.before : controller.held).Contains(entry.element))
                        value += entry.value;
            return Math.Clamp(value, -1f, 1f);
        }

        public float GetAxis(string actionName) { return Value(actionName, false); }
        public bool GetButton(string actionName) { return Value(actionName, false) != 0f; }
        public bool GetButtonDown(string actionName) { return GetButton(actionName) && Value(actionName, true) == 0f; }
        public bool GetButtonUp(string actionName) { return !GetButton(actionName) && Value(actionName, true) != 0f; }
    }

    public class PlayerControllers
    {
        public bool hasKeyboard;
        public readonly MapHelper maps = new MapHelper();
        internal readonly List<Joystick> joysticks = new List<Joystick>();

        public int joystickCount { get { return joysticks.Count; } }

        public void AddController(Controller controller, bool removeFromOtherPlayers)
        {
            Joystick joystick = (Joystick)controller;
            if (removeFromOtherPlayers)
                ReInput.players.list.ForEach(p => p.controllers.joysticks.Remove(joystick));
            joysticks.Add(joystick);
        }
    }

    public class MapHelper
    {
        internal readonly HashSet<string> enabled = new HashSet<string>();

        public void SetMapsEnabled(bool state, string categoryName, string layoutName)
        {
            if (state)
                enabled.Add(categoryName + "/" + layoutName);
            else
                enabled.Remove(categoryName + "/" + layoutName);
        }
    }

    public interface IControllerTemplate { }

    public interface IControllerTemplateAxis { }
}
