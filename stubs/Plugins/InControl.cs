// Stand-in for the InControl plug-in (game controllers): no controller is connected here, so every
// action reads released and centred. Only the members the project's PlayerActions and DataControl use.
namespace InControl
{
    public class OneAxisInputControl
    {
        public bool IsPressed { get; protected set; }
        public bool WasReleased { get; protected set; }
    }

    public class TwoAxisInputControl
    {
        public float X { get; protected set; }
        public float Y { get; protected set; }
    }

    public class PlayerAction : OneAxisInputControl { }

    public class PlayerTwoAxisAction : TwoAxisInputControl { }

    /// <summary>A set of actions. Saved bindings bind nothing without a controller, so Load reads nothing.</summary>
    public abstract class PlayerActionSet
    {
        public void Load(string data) { }
    }
}
