/*
 * Lists the marks a creature's row can carry: none, delaying or readied.
 */
namespace InitiativeTrackerCommon
{
    public enum State
    {
        None,
        Delay,
        Ready
    }
}
