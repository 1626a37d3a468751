// Replacement for the EasyTouch touch-gesture library: it turns one touch, from its start to its
// end screen point, into a simple tap or into a swipe in the touch's main direction.
using System;
using UnityEngine;

public class EasyTouch
{
    public enum SwipeDirection
    {
        None,
        Left,
        Right,
        Up,
        Down
    }

    public delegate void SimpleTapHandler(Gesture gesture);

    public delegate void SwipeEndHandler(Gesture gesture);

    public static event SimpleTapHandler On_SimpleTap;

    public static event SwipeEndHandler On_SwipeEnd;

    /// <summary>
    /// A touch that moves less than this many screen pixels is a tap.
    /// </summary>
    internal const float swipeLength = 20;

    /// <summary>
    /// Screen points, y up. Each handler's exception is printed and the others still run.
    /// </summary>
    internal static void Touch(Vector3 start, Vector3 end)
    {
        Vector3 d = end - start;
        var gesture = new Gesture();
        Delegate handlers = On_SimpleTap;
        if (d.magnitude >= swipeLength)
        {
            gesture.swipe = Math.Abs(d.x) >= Math.Abs(d.y)
                ? (d.x < 0 ? SwipeDirection.Left : SwipeDirection.Right)
                : (d.y < 0 ? SwipeDirection.Down : SwipeDirection.Up);
            handlers = On_SwipeEnd;
        }
        foreach (Delegate handler in handlers?.GetInvocationList() ?? new Delegate[0])
        {
            try
            {
                handler.DynamicInvoke(gesture);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (in " + handler.Method.Name + ")");
            }
        }
    }
}

public class Gesture
{
    public EasyTouch.SwipeDirection swipe;
}
