/*
 * Declares the handler signature for lock-click events, taking the sender and a
 * LockButtonEventArgs.
 */
namespace RalneFen.Definitions
{
    public delegate void LockClickedEventHandler(object sender, LockButtonEventArgs e);
}
