// Stand-in for the EasyTouch plug-in: the static touch events the scripts subscribe to. There is no touch screen: the host
// calls EasyTouch.Touch(point), which raises On_TouchDown and then On_SimpleTap. Handlers are dropped on Engine.Resetting.
using UnityEngine;

public class Gesture
{
    public Vector2 position;
}

public static class EasyTouch
{
    public delegate void TouchHandler(Gesture gesture);
    public static event TouchHandler On_TouchDown;
    public static event TouchHandler On_SimpleTap;

    static EasyTouch() => Engine.Resetting += () => { On_TouchDown = null; On_SimpleTap = null; };

    /// <summary>Host hook: a finger touches the screen at this point and lifts (a tap).</summary>
    public static void Touch(Vector2 screenPosition)
    {
        Engine.Safe(() => On_TouchDown?.Invoke(new Gesture { position = screenPosition }));
        Engine.Safe(() => On_SimpleTap?.Invoke(new Gesture { position = screenPosition }));
    }
}
