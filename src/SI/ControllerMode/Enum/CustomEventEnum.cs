/*
 * Lists the event kinds CustomEventCenter dispatches; LCTFinished is the only one.
 */
namespace SI.ControllerMode.Enum
{
    public enum CustomEventEnum
    {
        LCTFinished
    }
}
