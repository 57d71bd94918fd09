/*
 * Declares the signature of handlers for events carrying SlopeHelperEventArgs.
 */
namespace RalneFen.Drawing.Sloping
{
    public delegate void SlopeHelperEventHandler(object sender, SlopeHelperEventArgs e);
}
